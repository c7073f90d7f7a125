/*
 * Carries settings from Form1's controls into an FMTProperty with Form_GetAll, through a settings
 * file, and into a fresh Form1 with Form_SetAll. A second test shows how the comment checkbox maps
 * to ComWriteCheck.
 */
using System.IO;
using System.Windows.Forms;
using excel2fmt;
using Xunit;

// X7: settings taken from the form, saved to a file and loaded back into a form.
public class SettingsTests
{
	[Fact]
	public void SettingFileCarriesTheFormsValuesIntoAnotherForm()
	{
		string path = Path.Combine(FmtFiles.TempDir(), "a.fini");
		using (Form1 f = new Form1())
		{
			FmtFiles.Field<TextBox>(f, "SideSize_Text").Text = "66";
			FmtFiles.Field<TextBox>(f, "FormatFolderText").Text = "/tmp/出力";
			FmtFiles.Field<CheckBox>(f, "Column_Check").Checked = true;
			FmtFiles.Field<TextBox>(f, "Column_Text").Text = "3";
			FmtFiles.Field<ComboBox>(f, "TemplateCombo").Text = Form1.FMTEDITSHEET;
			// Form_GetAll is private and returns the property object as object, so it is called
			// through FmtFiles and cast.
			Assert.True(((FMTProperty)FmtFiles.Call(f, "Form_GetAll")).WritePropertyToFile(path));
		}
		// A second form starts from its own defaults, so each matching value below must have come
		// through the file.
		using (Form1 g = new Form1())
		{
			FMTProperty prop = new FMTProperty();
			Assert.True(prop.ReadPropertyFromFile(path));
			FmtFiles.Call(g, "Form_SetAll", prop);
			Assert.Equal("66", FmtFiles.Field<TextBox>(g, "SideSize_Text").Text);
			Assert.Equal("/tmp/出力", FmtFiles.Field<TextBox>(g, "FormatFolderText").Text);
			Assert.True(FmtFiles.Field<CheckBox>(g, "Column_Check").Checked);
			Assert.Equal("3", FmtFiles.Field<TextBox>(g, "Column_Text").Text);
			Assert.Equal(Form1.FMTEDITSHEET, FmtFiles.Field<ComboBox>(g, "TemplateCombo").Text);
		}
	}

	[Fact]
	public void TheCommentOptionIsTakenIntoTheSettings()
	{
		using (Form1 f = new Form1())
		{
			CheckBox box = FmtFiles.Field<CheckBox>(f, "Comment_Flag");
			box.Checked = true;
			// Form_GetAll is called again after each change, so the checkbox is read at call time:
			// checked gives 1 and unchecked gives 0.
			Assert.Equal(1, ((FMTProperty)FmtFiles.Call(f, "Form_GetAll")).ComWriteCheck);
			box.Checked = false;
			Assert.Equal(0, ((FMTProperty)FmtFiles.Call(f, "Form_GetAll")).ComWriteCheck);
		}
	}
}
