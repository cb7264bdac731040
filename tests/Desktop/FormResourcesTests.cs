using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace Pelmevia.Tests.Desktop
{
	public class FormResourcesTests
	{
		/// <summary>
		/// Every form of the desktop program with a parameterless constructor is built (InitializeComponent reads
		/// its .resx) without a missing resource.
		/// </summary>
		[Fact]
		public void EveryFormFindsItsResources()
		{
			List<string> missing = new List<string>();
			Type[] forms = typeof(Pelmevia.NorlaNor.MainApp).Assembly.GetTypes()
				.Where(t => typeof(Form).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
				.ToArray();
			foreach (Type type in forms)
			{
				try
				{
					using (Form form = (Form)Activator.CreateInstance(type))
					{
					}
				}
				catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException is MissingManifestResourceException)
				{
					missing.Add(type.Name + ": " + ex.InnerException.Message);
				}
			}
			Assert.True(forms.Length > 30, forms.Length + " forms");
			Assert.Empty(missing);
		}
	}
}
