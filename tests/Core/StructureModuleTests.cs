/*
 * Tests SDKStructure on TestData/Core/Dianav.xml. After Initialize the document is already read,
 * modules are found per function id together with an online flag, and each module's menus and
 * items can be reached by name or by position. The second test calls the private
 * ReadAndValidateXML by reflection. It shows that a file breaking the schema is refused, while the
 * sample file is accepted and handed back as a document.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using SDKSTRUCTURELib;
using SDKStructureModule;
using Xunit;

namespace Tests.Core
{
	[Collection("Core")]
	public class StructureModuleTests
	{
		[Fact]
		public void ReadsDianav_AnswersModulesMenusAndItems()
		{
			var s = new SDKStructure();
			s.Initialize("StructureModule", 0, "", new FakeHost());
			// InnerDoc already holds the file right after Initialize, so reading does not wait for
			// the first lookup.
			Assert.Contains("MOD_ID=\"ModA\"", s.InnerDoc());   // before any lookup
			bool online;
			IStructureModules mods = s.GetModulesForFunctionId(1, out online);
			Assert.True(online);
			Assert.Equal(2, mods.Count);
			// get_Item takes its key as an object by ref. A string finds an entry by name and an
			// int by position starting at 1: 1 gives ModA here, and 3 gives the third menu item,
			// Sub.
			object key = "ModB", one = 1;
			Assert.Equal("ModB", mods.get_Item(ref key).Name);
			IStructureModule a = mods.get_Item(ref one);
			Assert.Equal("ModA", a.Name);
			Assert.Equal(enumModuleKind.structStandardModule, a.Kind);
			// Lookup by name returns the very same object that the function list holds.
			Assert.Same(a, s.GetModuleByName("ModA"));
			Assert.Null(s.GetModuleByName("Nope"));
			Assert.Equal(1, s.GetModulesForFunctionId(4, out online).Count);
			Assert.False(online);                                   // no IS_ONLINE: function 4 is offline
			// An unknown function id gives null, not an empty collection.
			Assert.Null(s.GetModulesForFunctionId(9, out online));

			IStructureMenuItems root = a.GetRootMenu().MenuItems;
			IStructureMenuItem main = root.get_Item(ref one);
			Assert.Equal(1, root.Count);
			Assert.Equal("Main", main.Name);
			Assert.Equal(enumMenuItemKind.structMenu, main.Kind);
			// An empty menu name returns the root menu object itself.
			Assert.Same(a.GetRootMenu(), a.GetMenu(""));
			Assert.Null(a.GetMenu("Nope"));

			var items = new List<string>();
			foreach (IStructureMenuItem i in a.GetMenu(main.Name).MenuItems) items.Add(i.Name + " " + (int)i.Kind);
			// Items keep the order of the file, each shown with the number of its kind.
			Assert.Equal(new[] { "Var1 0", "Met1 1", "Sub 2" }, items);
			object met = "Met1", three = 3;
			Assert.Equal(enumMenuItemKind.structMethod, a.GetMenu("Main").MenuItems.get_Item(ref met).Kind);
			Assert.Equal("Sub", a.GetMenu("Main").MenuItems.get_Item(ref three).Name);
		}

		[Fact]
		public void DianavBreakingTheSchemaIsRefused()
		{
			string bad = Path.Combine(Path.GetTempPath(), "Dianav_noVarRef.xml");
			// The item without its VAR_REF must fail validation against Dianav_schema.xsd.
			File.WriteAllText(bad, File.ReadAllText(Path.Combine(FakeHost.Data, "Dianav.xml")).Replace("VAR_REF=\"Var1\"", ""));
			MethodInfo read = typeof(SDKStructure).GetMethod("ReadAndValidateXML", BindingFlags.NonPublic | BindingFlags.Instance);
			// The third argument is the out document, and Invoke writes it back into args[2].
			object[] args = { bad, Path.Combine(FakeHost.Data, "Dianav_schema.xsd"), null };
			Assert.False((bool)read.Invoke(new SDKStructure(), args));
			args[0] = Path.Combine(FakeHost.Data, "Dianav.xml");
			Assert.True((bool)read.Invoke(new SDKStructure(), args));
			Assert.NotNull(((XmlDocument)args[2]).DocumentElement);
			File.Delete(bad);
		}
	}
}
