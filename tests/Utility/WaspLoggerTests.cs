using System;
using System.IO;
using Pelmevia.Utility;
using Xunit;

namespace Pelmevia.Tests.Utility
{
	/// <summary>The service quiets its log by raising the level, and bounds it by LogFileSize.</summary>
	[Collection("Pelmevia static settings")]
	public class WaspLoggerTests : IDisposable
	{
		readonly string m_sDir = Path.Combine(Path.GetTempPath(), "PelmeviaLoggerTests" + Guid.NewGuid().ToString("N"));
		readonly string m_sOldFile = WaspLogger.LogFileName;
		readonly int m_nOldLevel = WaspLogger.LogLevel;
		readonly int m_nOldSize = WaspLogger.LogFileSize;

		public WaspLoggerTests()
		{
			Directory.CreateDirectory(m_sDir);
		}

		public void Dispose()
		{
			WaspLogger.LogFileName = m_sOldFile;
			WaspLogger.LogLevel = m_nOldLevel;
			WaspLogger.LogFileSize = m_nOldSize;
			WaspLogger.LogThreadName = false;
			try { Directory.Delete(m_sDir, true); } catch (Exception) { }
		}

		[Fact]
		public void LinesBelowTheLevelAreLeftOutWhateverTheSpelling()
		{
			string sFile = Path.Combine(m_sDir, "level.log");
			WaspLogger.LogFileName = sFile;
			WaspLogger.LogFileSize = 0;
			WaspLogger.LogLevel = (int)WtLogLevel.Error;

			string sId = Guid.NewGuid().ToString("N");
			WaspLogger.Log(WtLogLevel.err, "kept-error " + sId);
			PelmeviaLogger.Log(WtLogLevel.FatalError, "kept-fatal " + sId);
			WaspLogger.Log(WtLogLevel.Info, "dropped-info " + sId);
			WaspLogger.Log(WtLogLevel.debug, "dropped-debug " + sId);

			WaspLogger.LogLevel = (int)WtLogLevel.Trace;
			WaspLogger.LogThreadName = true;
			WaspLogger.Log(WtLogLevel.trace, "kept-trace " + sId);

			string sText = File.ReadAllText(sFile);
			Assert.Contains("kept-error " + sId, sText);
			Assert.Contains("kept-fatal " + sId, sText);
			Assert.Contains("kept-trace " + sId, sText);
			Assert.DoesNotContain("dropped-info " + sId, sText);
			Assert.DoesNotContain("dropped-debug " + sId, sText);
			Assert.Contains("FatalError ", sText);
		}

		[Fact]
		public void FileRollsOverAtTheSizeLimit()
		{
			string sFile = Path.Combine(m_sDir, "size.log");
			WaspLogger.LogFileName = sFile;
			WaspLogger.LogLevel = (int)WtLogLevel.Trace;
			WaspLogger.LogFileSize = 1000;

			for (int i = 0; i < 50; i++)
			{
				WaspLogger.Log(WtLogLevel.Info, "line " + i.ToString() + " " + new string('x', 40));
			}

			Assert.True(new FileInfo(sFile).Length <= 1000);
			Assert.True(File.Exists(sFile + ".old"));
			Assert.Contains("line 49 ", File.ReadAllText(sFile));
		}
	}
}
