-- The upgrade BackupDlg runs (through sqlcmd) after restoring a version 7 backup, before it reads the version again.
-- A version 7 database already has this version's schema (PelriNex/Database/CyvaVik.sql): nothing to change.
SELECT sys_db_version FROM globals WHERE sys_id = 1
GO
