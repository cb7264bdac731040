/*
 * Drives the Employees form against a database and the Time Server. The test creates a department
 * and group with a unique name and builds a new employee through EmployeeRules.New. It fills the
 * form and puts a picture and a text file in the form's static attachment list. It then calls the
 * private Save and LoadEmployee by reflection and checks the attachment rows and what the form
 * shows. The Members statics it replaces are put back in finally, and every row it made is deleted
 * there.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyvaVik;
using NorlaNor.Attachments;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Service;
using Pelmevia.Tests.Support;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// The Employees form's Save (Employees.Save.cs) of a new employee with a picture and an attachment: the employee rows in
	/// its transaction, the attachments through WtAttachmentRules on a second connection while that transaction is open;
	/// the employee opened again (LoadEmployee) shows the picture and lists both.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class EmployeeAttachmentsTests
	{
		readonly SqlServerFixture m_sql;
		readonly TimeServer m_server;

		public EmployeeAttachmentsTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
			m_sql = sql;
		}

		object Scalar(string sSql, params object[] args)
		{
			using (SqlConnection c = m_sql.Open("CyvaVik"))
			{
				SqlCommand cmd = new SqlCommand(sSql, c);
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, args[i]);
				return cmd.ExecuteScalar();
			}
		}

		static object Call(Employees form, string sMethod, params object[] args)
		{
			// The overload is chosen by the runtime types of the arguments, so false picks a
			// Save(bool). None of the arguments may be null.
			return typeof(Employees).GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(form, args);
		}

		[Fact]
		public void EmployeeSavedWithAPictureAndAnAttachmentShowsThemWhenOpenedAgain()
		{
			string sName = "Pic" + Guid.NewGuid().ToString("N").Substring(0, 8);
			// SCOPE_IDENTITY returns a decimal, so the id goes through Convert.ToInt32.
			int nDept = Convert.ToInt32(Scalar("INSERT INTO department (dept_name, record_status) VALUES (@p0, 1); SELECT SCOPE_IDENTITY()", sName));
			int nGroup = Convert.ToInt32(Scalar("INSERT INTO groups (grp_name, record_status) VALUES (@p0, 1); SELECT SCOPE_IDENTITY()", sName));
			byte[] png;
			// A 6 by 4 bitmap saved as PNG. Its byte length is compared later against DATALENGTH
			// of the stored file.
			using (Bitmap bmp = new Bitmap(6, 4))
			using (MemoryStream ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Png);
				png = ms.ToArray();
			}
			StartupPacket oldPacket = Members.m_StartupPacket;
			WtEmployee oldLoggedIn = Members.m_LoggedInEmployee;
			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			Members.m_RemoteObject = m_server.Remote;
			Members.m_StartupPacket = new StartupPacket { nAllowedUsers = 100000, nAllowedManagers = 100000 };
			Members.m_LoggedInEmployee = new WtEmployee { EmpSecuritylevel = 1 };
			// Called after the remote object, packet and logged-in employee are replaced, so it
			// runs with them in place.
			Members.PopulateGlobals();
			// Stays -1 until the save succeeds. The finally still runs its deletes with whatever
			// value it holds.
			int nEmpKey = -1;
			try
			{
				bool bShown = false;
				string[] listed = null;
				List<string> messages = new List<string>();
				// messages collects the message texts shown while the form runs, which the
				// assertions below check.
				RunOnUiThread(messages, () =>
				{
					// what the Employees list's New passes (ListEmployees.toolButtonNew_Click)
					WtEmployee newEmp = (WtEmployee)typeof(Employees).Assembly.GetType("Pelmevia.NorlaNor.Rules.EmployeeRules").GetMethod("New").Invoke(null, null);
					using (Employees form = new Employees(-1, null, newEmp))
					{
						form.Show();
						Application.DoEvents();
						Field<TextBox>(form, "tbLastName").Text = sName;
						Field<TextBox>(form, "tbFirstName").Text = "Ann";
						Field<TextBox>(form, "tbBadge").Text = new Random().Next(100000, 999999).ToString();
						foreach (string sCombo in new[] { "cbDepartment", "cbGroup" })
						{
							ComboBox cb = Field<ComboBox>(form, sCombo);
							// Selects the item whose text equals the unique name. FindIndex gives
							// -1 when no item matches.
							cb.SelectedIndex = cb.Items.Cast<object>().ToList().FindIndex(o => o.ToString() == sName);
						}
						// what the picture tab's Add leaves (PictureContextMenu.miAddImage_Click), the picture made the default
						foreach (string sFile in new[] { "ann.png", "contract.txt" })
							Employees.curEmployeesAttachments.Add(new WtAttachmentRules { FileName = sFile, FileData = sFile == "ann.png" ? png : new byte[] { 65 }, FileDataType = 2, RecordStatus = 1, CompanyId = 1 });
						// Marks the picture as the default, which the database check below expects
						// as is_default = 1.
						Employees.curEmpDefaultFilename = "ann.png";
						Assert.True((bool)Call(form, "Save", false));

						nEmpKey = Convert.ToInt32(Scalar("SELECT emp_key FROM employee WHERE emp_lname = @p0", sName));
						Call(form, "LoadEmployee", nEmpKey);
						Application.DoEvents();
						// Reads the private picture box inside the picture tab page; a non-null
						// image means the default picture was loaded.
						bShown = Field<PictureBox>(Field<PictureTabPage>(form, "tpPicture"), "pbDefaultImage").Image != null;
						// Sorted so the check does not depend on the order in which LoadEmployee
						// lists the attachments.
						listed = Employees.curEmployeesAttachments.Cast<WtAttachmentRules>().Select(a => a.FileName).OrderBy(s => s).ToArray();
					}
				}, "the employee save");

				// (an active clock other tests left adds its own message)
				Assert.Contains("The employee was saved.", messages);
				Assert.DoesNotContain("Failed to save the employee attachments to the database.", messages);
				// attach_id holds the employee key. The stored picture must be exactly as long as
				// the PNG bytes.
				Assert.Equal(png.Length, Convert.ToInt32(Scalar("SELECT DATALENGTH(file_data) FROM attachments WHERE attach_id = @p0 AND attach_type = 'employee' AND file_name = 'ann.png' AND is_default = 1", nEmpKey)));
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM attachments WHERE attach_id = @p0 AND attach_type = 'employee' AND file_name = 'contract.txt'", nEmpKey)));
				Assert.True(bShown);
				Assert.Equal(new[] { "ann.png", "contract.txt" }, listed);
			}
			finally
			{
				Members.m_StartupPacket = oldPacket;
				Members.m_LoggedInEmployee = oldLoggedIn;
				Members.m_RemoteObject = oldRemote;
				// Attachments go before the employee, and the employee before its department and
				// group.
				Scalar("DELETE FROM attachments WHERE attach_id = @p0 AND attach_type = 'employee'", nEmpKey);
				Scalar("DELETE FROM employee WHERE emp_key = @p0", nEmpKey);
				Scalar("DELETE FROM department WHERE dept_id = @p0", nDept);
				Scalar("DELETE FROM groups WHERE grp_id = @p0", nGroup);
			}
		}
	}
}
