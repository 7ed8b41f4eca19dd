/*
 * Tests LabelModuleBase against TestData/Core. Each Start...Observation call pushes its text to
 * the attached LabelCB with the given cookie, falling back to en and GLOBAL when the requested
 * language or scope has no entry. Texts are pushed again when the observed device value, the valid
 * enum list or the UI language changes. Further tests build small folders under the temp path.
 * They check a help topic without a help file, the refusal of a DianavLoc that breaks the schema,
 * and an extra file that declares a help file again. xUnit creates a new instance for each test,
 * so every test gets a fresh host, callback and module attached as 'T'.
 */
using System.IO;
using SDKTYPELIBLib;
using Xunit;
using ZenbeFen.SDKModule.LabelModule;

namespace Tests.Core
{
	[Collection("Core")]
	public class LabelModuleTests
	{
		const enumSDKAccessType S = enumSDKAccessType.DDSDK_STATIC_ACCESS;
		readonly FakeHost _Host = new FakeHost();
		readonly LabelCB _Cb = new LabelCB();
		LabelModuleBase _Lm;
		int _Mod;

		public LabelModuleTests()
		{
			_Lm = FakeHost.NewLabelModule(_Host);
			// Attach returns the module id that every observation call needs.
			_Mod = _Lm.Attach(_Cb, "T");
		}

		[Fact]
		public void AnswersObservations_WithLanguageAndScopeFallbacks()
		{
			int h;
			// A return of 0 means success. The text is pushed without any firing, so every
			// expected entry is already recorded when the calls return.
			Assert.Equal(0, _Lm.StartLabelObservation(_Mod, S, "P1", "en", "GLOBAL", 1, out h));
			_Lm.StartTooltipObservation(_Mod, S, "P1", "de", "GLOBAL", 2, out h);     // de has no tooltip: en's
			_Lm.StartEnumItemObservation(_Mod, S, "P1", 2, "en", "GLOBAL", 3, out h);
			// An empty scope is accepted. List entries are pushed as 'value=text' joined with '|'.
			_Lm.StartEnumListObservation(_Mod, S, "P1", "de", "", 4, out h);
			_Lm.StartHelpTopicObservation(_Mod, S, "P1", "en", "GLOBAL", 5, out h);
			// The help file observation takes no parameter name, only a language.
			_Lm.StartHelpFileObservation(_Mod, "de", 6, out h);
			_Lm.StartLabelObservation(_Mod, S, "P2", "de", "S1", 7, out h);           // neither de nor S1: en GLOBAL
			// Where scope S1 has its own label, that label wins over GLOBAL.
			_Lm.StartLabelObservation(_Mod, S, "P1", "en", "S1", 8, out h);
			Assert.Equal(new[] { "1:Pressure", "2:Pressure tip", "3:Off", "4:1=On|2=Off", "5:p1.htm", "6:dev.chm", "7:Flow", "8:Pressure S1" }, _Cb.Got);
			// An unknown parameter gives -2 and a handle of -1. An unknown module id gives -1.
			Assert.Equal(-2, _Lm.StartLabelObservation(_Mod, S, "Nope", "en", "GLOBAL", 9, out h));
			Assert.Equal(-1, h);
			Assert.Equal(-1, _Lm.StartLabelObservation(_Mod + 1, S, "P1", "en", "GLOBAL", 9, out h));
		}

		[Fact]
		public void PushesAgainOnValueDdStringAndLanguageChange()
		{
			int h;
			// A null language follows the UI language, so the later OnLanguageIDChange pushes this
			// label again.
			_Lm.StartLabelObservation(_Mod, S, "P1", null, "GLOBAL", 1, out h);       // follows the UI language
			_Lm.StartCurrentEnumItemObservation(_Mod, S, "P1", "en", "GLOBAL", true, 2, out h);
			// Firing the value makes the current enum item observation push the text for value 1.
			_Host.Fire("P1", enumSDKStdAttributeObserver.SDK_STDO_VALUE, 1);
			_Lm.StartValidEnumListObservation(_Mod, S, "P1", "en", "GLOBAL", false, 3, out h);
			// The valid list entry '2:' narrows the pushed list to item 2 alone, as the expected
			// '3:2=Off' shows.
			_Host.Fire("P1", enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX, new[] { "2:" });
			_Lm.StartEnumItemObservation(_Mod, S, "P3", 1, "en", "GLOBAL", 4, out h);  // conditional enum: waits for the DD string
			_Host.Fire("P3", enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX, new[] { "1:Y" });
			Assert.Equal(new[] { "1:Pressure", "2:A On", "3:2=Off", "4:Slow" }, _Cb.Got);
			_Cb.Got.Clear();
			// Only the observation started with a null language is checked for the German text.
			_Lm.OnLanguageIDChange("de");
			Assert.Contains("1:Druck", _Cb.Got);
		}

		// gap 2c: converting a parameter to the complex form (conditional enums) dropped its HELPTOPIC.
		[Fact]
		public void HelpTopic_KeptForConditionalEnumParameter()
		{
			int h;
			_Lm.StartHelpTopicObservation(_Mod, S, "P3", "en", "GLOBAL", 5, out h);
			Assert.Equal(new[] { "5:p3.htm" }, _Cb.Got);
		}

		// gap 2c: without a HELPFILE entry the help topic observation threw, which strips 001's link labels.
		[Fact]
		public void HelpTopic_WithoutHelpFile_PushesEmptyAnchor()
		{
			// The fixed temp folder is reused between runs, so files in it are overwritten. The
			// DianavLoc written here has a HELPTOPIC but no HELPFILE, and the observation must
			// still return 0 and push an empty anchor.
			string dir = Path.Combine(Path.GetTempPath(), "core_nohelp");
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(FakeHost.Data, "DianavLoc_schema.xsd"), Path.Combine(dir, "DianavLoc_schema.xsd"), true);
			File.WriteAllText(Path.Combine(dir, "DianavLoc.xml"), "<DIANAVLOC xmlns=\"http://www.zenbefen.biz/2003/dianavloc\"><LANG ID=\"en\">"
				+ "<SCOPE ID=\"GLOBAL\"><ID NAME=\"P1\"><LABEL>L</LABEL><HELPTOPIC>t</HELPTOPIC></ID></SCOPE></LANG></DIANAVLOC>");
			var lm = FakeHost.NewLabelModule(new FakeHost { DataPath = dir });
			int h, mod = lm.Attach(_Cb, "T");
			Assert.Equal(0, lm.StartHelpTopicObservation(mod, S, "P1", "en", "GLOBAL", 5, out h));
			Assert.Equal(new[] { "5:" }, _Cb.Got);
		}

		[Fact]
		public void DianavLocBreakingTheSchemaIsRefused()
		{
			string dir = Path.Combine(Path.GetTempPath(), "core_unknownElement");
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(FakeHost.Data, "DianavLoc_schema.xsd"), Path.Combine(dir, "DianavLoc_schema.xsd"), true);
			// One unknown element inside P2 makes the whole file fail validation, so even the
			// untouched P1 is not found. The unmodified data folder still answers P1.
			File.WriteAllText(Path.Combine(dir, "DianavLoc.xml"), File.ReadAllText(Path.Combine(FakeHost.Data, "DianavLoc.xml")).Replace("<ID NAME=\"P2\">", "<ID NAME=\"P2\"><UNKNOWN/>"));
			Assert.Null(new DianavLocExposer(dir, null).GetParameterData("en", "GLOBAL", "P1"));
			Assert.NotNull(new DianavLocExposer(FakeHost.Data, null).GetParameterData("en", "GLOBAL", "P1"));
		}

		[Fact]
		public void AdditionalFileWithHelpFileOfLoadedLanguageStillLoads()
		{
			string dir = Path.Combine(Path.GetTempPath(), "core_twohelpfiles");
			Directory.CreateDirectory(dir);
			foreach (string file in new[] { "DianavLoc_schema.xsd", "DianavLoc.xml" })
				File.Copy(Path.Combine(FakeHost.Data, file), Path.Combine(dir, file), true);
			// The extra file declares a HELPFILE for en, a language the main file already loaded.
			// P9 exists only in Extra.xml, so finding it proves the extra file was merged.
			File.WriteAllText(Path.Combine(dir, "Extra.xml"), "<DIANAVLOC xmlns=\"http://www.zenbefen.biz/2003/dianavloc\"><LANG ID=\"en\"><HELPFILE FREF=\"extra.chm\" ANCHORS=\"1\"/>"
				+ "<SCOPE ID=\"GLOBAL\"><ID NAME=\"P9\"><LABEL>Level</LABEL></ID></SCOPE></LANG></DIANAVLOC>");
			Assert.NotNull(new DianavLocExposer(dir, new[] { "Extra.xml" }).GetParameterData("en", "GLOBAL", "P9"));
		}
	}
}
