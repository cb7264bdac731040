// Helpers of the tests that drive the desktop program's forms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pelmevia.Generated;
using Xunit;

namespace Pelmevia.Tests.Support
{
	public static class UiTest
	{
		/// <summary>A private (or public) field of the form or of one of its base classes.</summary>
		public static T Field<T>(object o, string sName)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (field != null)
					return (T)field.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, sName);
		}

		/// <summary>An active employee, first name Pat, badge its last name, of the department, group and manager given.</summary>
		public static int Employee(string sLastName, int nDeptId, string sEmail, decimal dGroupId = 0, int nManagerKey = 0)
		{
			WtEmployee emp = new WtEmployee();
			emp.NullColumn("emp_key");
			emp.EmpLname = sLastName;
			emp.EmpFname = "Pat";
			emp.BadgeNo = sLastName;
			emp.DeptId = nDeptId;
			emp.GroupId = dGroupId;
			emp.ManagerKey = nManagerKey;
			emp.Status = "A";
			emp.RecordStatus = 1;
			emp.Email = sEmail;
			return Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));
		}

		/// <summary>
		/// Runs body on an STA thread; every message box shown meanwhile is closed (or answered with its
		/// button sAnswer, when it has one) and its text added to messages. sWhat names the job in the
		/// failure messages.
		/// </summary>
		public static void RunOnUiThread(List<string> messages, Action body, string sWhat, string sAnswer = null)
		{
			Exception error = null;
			Thread ui = new Thread(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 100;
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					{
						if (!form.GetType().Name.Contains("MessageBox"))
							continue;
						FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
						Button answer = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == sAnswer);
						if (answer != null)
							answer.PerformClick();
						else
							form.Close();
					}
				};
				timer.Start();
				try
				{
					body();
				}
				catch (Exception ex)
				{
					error = ex is TargetInvocationException ? ex.InnerException : ex;
				}
				timer.Dispose();
			});
			ui.IsBackground = true;
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Assert.True(ui.Join(120000), sWhat + " did not finish");
			if (error != null)
				throw new Exception(sWhat + " failed", error);
		}
	}
}
