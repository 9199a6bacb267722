/*
 * Builds a Documents tree of empty files, reads the RER620A object type's document verbs under a
 * chosen UI culture and order code, and checks the path each verb points to. Verbs writes the
 * listed files and switches the culture. It then reads the verbs inside a fresh Host, and
 * afterwards restores the culture and deletes the tree. Each case therefore sees only the files it
 * names.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DRAVEVIO.PCM.PCMInterfaces.Tools;
using Xunit;

// The document verbs list what lies in Documents, two folders above the object type's assembly.
public class Documents
{
    /// <summary>
    /// GetDirectoryName gives the assembly's folder, GetParent the one above it and Parent one
    /// more; TigerObjectTests also places Application Designs under this folder.
    /// </summary>
    public static readonly string BinFolder = Directory.GetParent(Path.GetDirectoryName(typeof(DRAVEVIO.PCM.ObjectTypes.FI.TigerObject).Assembly.Location)).Parent.FullName;
    private static readonly string Root = Path.Combine(BinFolder, "Documents");
    private const string Operation = "620 Series Operation Manual.pdf";
    private const string Technical = "620 Series Technical Manual.pdf";

    private static PCMDocumentVerbCollection Verbs(string culture, object orderCode, params string[] files)
    {
        CultureInfo current = CultureInfo.CurrentUICulture;
        // Clearing first means files left by an interrupted earlier run can't change which folder
        // is chosen.
        if (Directory.Exists(Root))
        {
            Directory.Delete(Root, true);
        }
        foreach (string file in files)
        {
            // An entry names its folders, so they are made first; an entry such as FI/ANSI becomes
            // an empty file named ANSI, not a folder.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, file)));
            File.WriteAllText(Path.Combine(Root, file), "");
        }
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            using (Host host = new Host())
            {
                host.Ied.Dso.SetPropertyValue("OrderCode", orderCode);
                // The verbs are read while the culture and order code are set; only their captions
                // and paths are used after the Host is disposed.
                return host.Tiger.GetDocumentVerbs(host.Ied);
            }
        }
        finally
        {
            CultureInfo.CurrentUICulture = current;
            // The tree is removed before the verbs are checked, so the tests compare path strings
            // and never open the files.
            Directory.Delete(Root, true);
        }
    }

    private static string PathOf(PCMDocumentVerbCollection verbs, string caption)
    {
        return verbs.Single(v => v.Caption == caption).Path;
    }

    private static string In(params string[] parts)
    {
        // Joins the parts with the platform's separator, so the expected paths match on any
        // system.
        return System.IO.Path.Combine(new[] { Root }.Concat(parts).ToArray());
    }

    // Language and standard first, then the language with IEC, then EN/IEC; a manual missing from
    // the chosen folder comes from EN/IEC.
    [Theory]
    [InlineData("en-US", "EN/ANSI")]
    [InlineData("fi-FI", "FI/IEC")]
    [InlineData("sv-SE", "EN/IEC")]
    public void ManualsComeFromTheLanguageAndStandardFolder(string culture, string chosen)
    {
        // The Technical Manual exists only in EN/IEC, so it comes from there in every case. The
        // fi-FI case expects the FI/ANSI file to be passed over for the FI/IEC folder.
        PCMDocumentVerbCollection verbs = Verbs(culture, null, "EN/IEC/" + Operation, "EN/IEC/" + Technical, "EN/ANSI/" + Operation, "FI/ANSI", "FI/IEC/" + Operation);

        Assert.Equal(In(chosen, Operation), PathOf(verbs, "Operation Manual"));
        Assert.Equal(In("EN", "IEC", Technical), PathOf(verbs, "Technical Manual"));
        Assert.Equal(new[] { "Operation Manual", "Technical Manual" }, verbs.Select(v => v.Caption));
    }

    [Fact]
    public void ARHelperGetsTheTechnicalManualAndLanguage()
    {
        // The expected path is the helper, then a question mark, the quoted Technical Manual path
        // and a fixed trailing argument. In the second case FI/IEC holds only a .txt file, so the
        // EN/IEC helper is taken, with no argument and no Technical Manual present.
        Assert.Equal(In("FI", "IEC", "AutoReclosingHelp.exe") + "?\"" + In("FI", "IEC", Technical) + "\" 154",
            PathOf(Verbs("fi-FI", null, "FI/IEC/AutoReclosingHelp.exe", "FI/IEC/" + Technical), "Auto-Reclosing Helper"));
        Assert.Equal(In("EN", "IEC", "AutoReclosingHelp_2.exe"),
            PathOf(Verbs("fi-FI", null, "FI/IEC/AutoReclosingHelp.txt", "EN/IEC/AutoReclosingHelp_2.exe"), "Auto-Reclosing Helper"));
    }

    /// <summary>
    /// The {0} slot is the EN/IEC folder with a trailing separator. The longer order code gives the
    /// folder suffix A1, the shorter gives no argument at all, and a null order code gives default.
    /// </summary>
    [Theory]
    [InlineData("NARAAAAANAE1B1N11D", "?\"{0}A1\"")]
    [InlineData("NARAAAAANAE1B1", "")]
    [InlineData(null, "?\"{0}default\"")]
    public void LabelPrintingFolderComesFromTheOrderCode(string orderCode, string argument)
    {
        string label = In("EN", "IEC", "LabelPrint.exe");
        Assert.Equal(label + string.Format(argument, In("EN", "IEC") + System.IO.Path.DirectorySeparatorChar),
            PathOf(Verbs("en-US", orderCode, "EN/IEC/LabelPrint.exe"), "Label Printing"));
    }
}
