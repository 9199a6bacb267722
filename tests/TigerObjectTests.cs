/*
 * Exercises the RER620A object type through a Host. It covers the metadata, kernel initialisation,
 * the identity shown in the project tree, properties, object tools and verbs, and what each verb
 * does. The property-change rules for IEDType and SCLTechnicalKey are tested, along with the
 * wizard on creation, the reset on project open and the dispatchers. Most tests change kernel
 * settings or the selection, then read the results through the object type's interfaces or IED1's
 * properties.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.FI.ObjectTypes;
using DRAVEVIO.PCM.Data;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.ObjectTypes.FI;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger.ConPackUtilities;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger.CRW;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger.IEDUM;
using DRAVEVIO.PCM.PCMInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.CDSInterfaces;
using Xunit;

public class TigerObjectTests
{
    /// <summary>
    /// The list expected when another type's object is selected: unlike IED1's engineering list it
    /// has no GDE, and here no ICM.
    /// </summary>
    private const string Tools = "PST, Signal Monitoring, DRHToolPCM600, ACTMain, SMT, CommunicationManagmentTool, IedUmConfigurationTool, CMTFor61850";

    [Fact]
    public void GivesTheRER620AMetadata()
    {
        Assert.Equal(PropertyDescriptorsRER620A.Type.RER620A, PropertyDescriptors.DefaultType);
        Assert.Equal(PropertyDescriptorsRER620A.Revision.D1, PropertyDescriptors.DefaultRevision);
        IPropertyDescriptor descriptor = new TigerObject().GetDescriptor();
        Assert.IsType<PropertyDescriptors>(descriptor);
        Assert.Equal("RER620A", descriptor.IedTypeName);
    }

    [Fact]
    public void InitializeTakesTheKernelAndBuildsThePropertyHandler()
    {
        PCMKernel kernel = new PCMKernel();
        TigerObject tiger = new TigerObject();
        // Before Initialize there is no kernel, and GetProperties gives null.
        Assert.Null(tiger.GetProperties(null));

        ((IPCMObjectType)tiger).Initialize(kernel);
        // With the workplace structure active, ObjectTools gives the same LNWizard list as the
        // workplace case of the tools theory.
        kernel.Navigator.ActiveStructure = kernel.Navigator.GetStructure(DataStructureType.WorkPlaceStructure);

        Assert.IsType<PropertyHandler>(tiger.GetProperties(null));
        Assert.Equal(new[] { "LNWizard" }, ((IPCMObjectType)tiger).ObjectTools);
    }

    [Fact]
    public void TellsItsIdentityToTheProjectTree()
    {
        using (Host host = new Host())
        {
            IPCMObjectType type = host.Tiger;
            Assert.Equal("RER620A", type.Name);
            Assert.Equal("RER620A", type.Caption);
            Assert.Equal("RER620A recloser protection and control IED", type.Description);
            Assert.Equal("Recloser Protection and Control IEDs", type.Group);
            // The icon is the 16 pixel wide tree icon.
            Assert.Equal(16, type.Icon.Width);
            Assert.Equal(DataStructureObjectType.MasterProtection, type.Type);
            Assert.Equal("IED", type.GetMemberObjectType(host.Ied));
            Assert.Equal(new[] { DataStructureObjectType.Workplace }, type.GetAcceptedParentsByType(DataStructureType.WorkPlaceStructure));
            Assert.Equal(new[] { DataStructureObjectType.SCLSubnetwork, DataStructureObjectType.Bay }, type.GetAcceptedParentsByType(DataStructureType.EngineeringStructure));
            // The parameter structure gives no parents by type, only by name.
            Assert.Null(type.GetAcceptedParentsByType(DataStructureType.ParameterStructure));
            Assert.Equal(new[] { "IEC61850 Subnetwork", "Bay", "IEDGroup" }, type.GetAcceptedParentsByName(DataStructureType.ParameterStructure));
        }
    }

    [Fact]
    public void GivesItsProperties()
    {
        using (Host host = new Host())
        {
            PropertyDescriptorCollection browsable = ((IPCMObjectType)host.Tiger).GetProperties(host.Ied);
            // Through IPCMObjectType only the browsable properties come back; the class's own
            // GetProperties returns the PropertyHandler itself.
            Assert.Equal(new[] { "Description", "Caption", "OrderCode" }, browsable.Cast<PropertyDescriptor>().Select(p => p.Name));
            PropertyHandler handler = (PropertyHandler)host.Tiger.GetProperties(host.Ied);
            Assert.Equal("RER620A", handler.IEDType);
            Assert.Equal("D1", handler.RevisionTiger);

            IPCMObjectType_v3 type = host.Tiger;
            // These are read from the object type, not from IED1: its order code, product type
            // code and build are empty and its conn pack revision is 3.2.
            Assert.Equal(new[] { "RER620A", "D1", "", "", "3.2", "" }, new[] { type.IEDType, type.RevisionTiger, type.OrderCode, type.ProductTypeCode, type.ConPackRevision, type.ConPackBuild });
        }
    }

    // The selected object decides the order-code version: RER620A gives D1, the other type gives
    // its revision A or B.
    [Theory]
    [InlineData(DataStructureType.WorkPlaceStructure, false, null, "LNWizard")]
    [InlineData(DataStructureType.ParameterStructure, false, null, null)]
    [InlineData(DataStructureType.EngineeringStructure, false, null, "PST, Signal Monitoring, DRHToolPCM600, GDE, ACTMain, SMT, CommunicationManagmentTool, IedUmConfigurationTool, CMTFor61850")]
    [InlineData(DataStructureType.EngineeringStructure, true, null, "PST, Signal Monitoring, DRHToolPCM600, GDE, ICM, ACTMain, SMT, CommunicationManagmentTool, IedUmConfigurationTool, CMTFor61850")]
    [InlineData(DataStructureType.EngineeringStructure, true, "A", Tools)]
    [InlineData(DataStructureType.EngineeringStructure, false, "B", Tools)]
    [InlineData(DataStructureType.EngineeringStructure, true, "B", "PST, Signal Monitoring, DRHToolPCM600, ICM, ACTMain, SMT, CommunicationManagmentTool, IedUmConfigurationTool, CMTFor61850")]
    public void ObjectToolsFollowStructureVersionAndDebugMode(DataStructureType structure, bool debug, string otherRevision, string tools)
    {
        using (Host host = new Host(debug))
        {
            IPCMNavigatorStructureObject selected = host.Ied;
            // A null revision keeps IED1 selected. Otherwise a REF615A object with that revision
            // is created and selected.
            if (otherRevision != null)
            {
                selected = host.Bay.CreateChild("REF", DataStructureObjectType.MasterProtection, new OtherObjectType(new PropertyDescriptorsREF615A()), new PropertySpec("RevisionTiger", otherRevision));
            }
            host.Select(structure, selected);

            // IED1 in engineering gains ICM in debug mode, and so does revision B of the other
            // type, while revision A gets the shared list either way.
            string[] objectTools = ((IPCMObjectType)host.Tiger).ObjectTools;
            // A null tool array stays null, so the parameter case checks that the tools are
            // absent, not empty.
            Assert.Equal(tools, objectTools == null ? null : string.Join(", ", objectTools));
        }
    }

    [Theory]
    [InlineData("PCM600", null, false, "2.4", "Set IED Name..., Update IED, Fault Record Tool")]
    [InlineData("PCM600", null, false, "3.0", "Set IED Name..., Update IED, Fault Record Tool")]
    [InlineData("PCM600", null, false, "2.1", "Set IED Name...")]
    [InlineData("PCM600", null, true, "2.4", "Configuration Wizard..., Populate CDS, Get CDS typedata, Set IED Name..., Update IED, Fault Record Tool, Add Type Data, GDE Read Test, GDE Write Test, Load ACT layout.., Save ACT layout..")]
    [InlineData("Other", "PCMFRAME", false, "2.4", "Set IED Name...")]
    [InlineData("Other", null, false, "2.4", "Configuration Wizard..., Set IED Name...")]
    [InlineData("com600", null, false, "2.4", "Configuration Wizard...")]
    public void VerbsFollowFamilyDebugModeAndFrameVersion(string family, string productId, bool debug, string frame, string verbs)
    {
        using (Host host = new Host(debug, family))
        {
            // Set after construction, which works because the verbs are built when GetVerbs is
            // called.
            host.Kernel.ProductID = productId;
            host.Kernel.PCMFrameVersion = new Version(frame);
            // PCM600 at frame 2.4 or 3.0 gives three verbs and at 2.1 only Set IED Name, while
            // debug mode adds the wizard and the test verbs. Other with PCMFRAME gives only Set
            // IED Name, Other without it adds the wizard, and com600 gives only the wizard.
            Assert.Equal(verbs, string.Join(", ", ((IPCMObjectType)host.Tiger).GetVerbs(host.Ied).Select(v => v.Caption)));
        }
    }

    [Fact]
    public void WizardVerbStartsTheHostsWizardForTheObject()
    {
        using (Host host = new Host(true))
        {
            host.Click("Configuration Wizard...");
            // The wizard start is written to Console.Error, which the Host captures; Trim drops
            // the line end.
            Assert.Equal("Configuration wizard started for IED1", host.Log.ToString().Trim());
        }
    }

    [Fact]
    public void SetIedNamePromptSetsTheKeyThroughTheRules()
    {
        using (Host host = new Host())
        {
            // Clicks the verb and, inside the prompt, checks that its one text box shows the
            // current key. It then types the given key and presses OK or Cancel.
            Action<string, bool> answer = (key, ok) => Host.Answer(() => host.Click("Set IED Name..."), prompt =>
            {
                Assert.Equal(host.Property("SCLTechnicalKey"), prompt.Controls.OfType<TextBox>().Single().Text);
                prompt.Controls.OfType<TextBox>().Single().Text = key;
                (ok ? prompt.AcceptButton : prompt.CancelButton).PerformClick();
            });

            answer("FEEDER_7", false);
            // Cancel leaves the key as it was.
            Assert.Equal("IED1", host.Property("SCLTechnicalKey"));
            answer("FEEDER_7", true);
            Assert.Equal("FEEDER_7", host.Property("SCLTechnicalKey"));
            // The rules' refusal escapes from the click as a plain Exception, and the key keeps
            // its last accepted value.
            Exception refusal = Assert.Throws<Exception>(() => answer("7FEEDER", true));
            Assert.Contains("letters, digits and underscores", refusal.Message);
            Assert.Equal("FEEDER_7", host.Property("SCLTechnicalKey"));
        }
    }

    [Fact]
    public void UpdateIedSetsTheDefaultRevisionAndConPack()
    {
        using (Host host = new Host())
        {
            host.Ied.Dso.SetPropertyValue("RevisionTiger", "DX");
            host.Ied.Dso.SetPropertyValue("ConPackRevision", "3.0");
            host.Click("Update IED");
            // Update IED puts back the default revision D1 and conn pack revision 3.2 over DX and
            // 3.0.
            Assert.Equal("D1", host.Property("RevisionTiger"));
            Assert.Equal("3.2", host.Property("ConPackRevision"));
        }
    }

    // Dispose closes the tool's window.
    [Fact]
    public void FaultRecordToolOpensWithoutBlockingUntilDisposed()
    {
        // Kept outside the using block so its state can be checked after the Host is disposed.
        Form window;
        using (Host host = new Host())
        {
            host.Click("Fault Record Tool");
            // The click has returned while the window is still open, so it was shown without a
            // modal loop; it is the only open form.
            window = Application.OpenForms.Cast<Form>().Single();
            Assert.Equal("Fault Record Tool - IED1", window.Text);
            Assert.False(window.Modal);
        }
        Assert.True(window.IsDisposed);
        Assert.Empty(Application.OpenForms);
    }

    [Fact]
    public void DebugVerbsPopulateAndShowTheCDSTypeData()
    {
        using (Host host = new Host(true))
        {
            IPCMNavigatorStructureObject resynced = null;
            ((IPCMConfigurationDataServer)host.Kernel.Services["ConfigurationDataServer"]).CDSResyncControlsEvent += (s, nso) => resynced = nso;

            host.Click("Populate CDS");
            Assert.Same(host.Ied, resynced);
            // The message box shows the text of IED1's data object.
            Assert.Equal(host.Ied.Dso.ToString(), Host.MessageText(() => host.Click("Get CDS typedata")));
        }
    }

    [Fact]
    public void DebugVerbsWriteAndReadTheGDEDisplay()
    {
        using (Host host = new Host(true))
        {
            host.Click("GDE Write Test");
            // The read test shows back the five properties as IED1 holds them after the write
            // test.
            Assert.Equal("IEDType=RER620A, RevisionTiger=D1, OrderCode=, ConPackRevision=3.2, SCLTechnicalKey=IED1", Host.MessageText(() => host.Click("GDE Read Test")));
        }
    }

    [Fact]
    public void AddTypeDataAddsAParameterObjectOfThisType()
    {
        using (Host host = new Host(true))
        {
            host.Click("Add Type Data");
            // Exactly one parameter object exists, owned by this object type and at conn pack
            // revision 3.2.
            IPCMNavigatorStructureObject parameters = ConPackUtilities.GetChildNsos(host.Root(DataStructureType.ParameterStructure), DataStructureObjectType.ParameterNso).Single();
            Assert.Same(host.Tiger, parameters.PCMObjectType);
            Assert.Equal("3.2", parameters.Dso.GetPropertyValue("ConPackRevision"));
        }
    }

    // The layout file lies in Application Designs three folders above the object type's assembly;
    // without ACT among the object tools nothing is loaded or saved.
    [Fact]
    public void ActLayoutVerbsLoadAndSaveTheLayoutFile()
    {
        string file = System.IO.Path.Combine(Documents.BinFolder, "Application Designs", "ad.xml");
        using (Host host = new Host(true))
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            System.IO.File.WriteAllText(file, "<ad>layout</ad>");
            host.Click("Load ACT layout..");
            // The file is deleted after loading, so it can only reappear if a save writes the
            // loaded content back.
            System.IO.File.Delete(file);

            host.Select(DataStructureType.WorkPlaceStructure, host.Ied);
            host.Click("Save ACT layout..");
            // In the workplace structure ACTMain is not among the object tools, so the save writes
            // nothing.
            Assert.False(System.IO.File.Exists(file));

            host.Select(DataStructureType.EngineeringStructure, host.Ied);
            host.Click("Save ACT layout..");
            // In the engineering structure ACTMain is present, and the save recreates the file
            // from the loaded layout.
            Assert.Equal("<ad>layout</ad>", System.IO.File.ReadAllText(file));
            System.IO.File.Delete(file);
        }
    }

    [Theory]
    [InlineData("rer620", "RER620", "")]
    [InlineData("XYZ", "RER620A", "Warning: XYZ is not a valid value for IED Type")]
    public void IEDTypeIsStoredInDeclaredCasingOrReset(string typed, string stored, string log)
    {
        using (Host host = new Host())
        {
            host.Ied.Dso.SetPropertyValue("IEDType", typed);
            // The typed value is matched without regard to case: rer620 is stored as RER620, while
            // an unknown value falls back to RER620A and logs a warning.
            Assert.Equal(stored, host.Property("IEDType"));
            Assert.Equal(log, host.Log.ToString().Trim());

            // An unchanged value does nothing, whatever it is.
            host.Tiger.PropertyChange(null, "IEDType", "XYZ", "XYZ", host.Ied);
            // Equal old and new values leave the property alone, even when the value itself is
            // invalid.
            Assert.Equal(stored, host.Property("IEDType"));

            // A null old value, as on initial population, is a change like any other.
            host.Tiger.PropertyChange(null, "IEDType", null, typed, host.Ied);
            // Passing the typed value again with a null old value yields the same stored value as
            // before.
            Assert.Equal(stored, host.Property("IEDType"));
        }
    }

    [Theory]
    [InlineData("IED1", null, null)]
    [InlineData(null, "1BAD", null)]
    [InlineData("IED1", "", "The IED name must not be empty.")]
    [InlineData("IED1", "BAY-1", "The IED name may hold only letters, digits and underscores, and may not start with a digit.")]
    [InlineData("IED1", "1BAY", "The IED name may hold only letters, digits and underscores, and may not start with a digit.")]
    [InlineData("IED1", "A-345678901234567890", "The IED name may hold only letters, digits and underscores, and may not start with a digit.")]
    [InlineData("IED1", "A2345678901234567890", null)]
    [InlineData("IED1", "A23456789012345678901", "The IED name may be at most 20 characters long.")]
    public void SCLTechnicalKeyRules(string old, string key, string refusal)
    {
        using (Host host = new Host())
        {
            // Record.Exception gives the thrown exception or null. With a null old value nothing
            // is checked, even for 1BAD.
            Exception e = Record.Exception(() => host.Tiger.PropertyChange(null, "SCLTechnicalKey", old, key, host.Ied));
            // A 20-character key passes and 21 characters are refused. A 20-character key with a
            // hyphen gets the character message, not the length one.
            Assert.Equal(refusal, e == null ? null : e.Message);
        }
    }

    [Fact]
    public void SCLTechnicalKeyOfAnotherObjectTypeIsNotChecked()
    {
        using (Host host = new Host())
        {
            IPCMNavigatorStructureObject other = host.Bay.CreateChild("REF", DataStructureObjectType.MasterProtection, new OtherObjectType(new PropertyDescriptorsREF615()));
            // Passes without throwing, because the key rules apply only to this type's objects.
            host.Tiger.PropertyChange(null, "SCLTechnicalKey", "REF", "1BAD", other);
        }
    }

    [Theory]
    [InlineData("PCM600", true, "Configuration wizard started for IED1")]
    [InlineData("PCM600", false, "")]
    [InlineData("COM600", true, "")]
    public void CreatingAnObjectStartsTheWizardWhereWizardsShow(string family, bool showWizards, string log)
    {
        using (Host host = new Host(false, family, showWizards))
        {
            // The wizard starts on creation only for PCM600 with ShowWizards on; COM600 skips it
            // even then.
            Assert.Equal(log, host.Log.ToString().Trim());
        }
    }

    [Fact]
    public void ProjectOpenResetsOnlyThisTypesParameterObjects()
    {
        using (Host host = new Host())
        {
            NavigatorStructureObject root = host.Root(DataStructureType.ParameterStructure);
            NavigatorStructureObject mine = root.CreateChild("P1", DataStructureObjectType.ParameterNso, host.Tiger, new PropertySpec("CRW_Ongoing", true), new PropertySpec("ConPackRevision", "3.0"));
            NavigatorStructureObject other = root.CreateChild("P2", DataStructureObjectType.ParameterNso, new OtherObjectType(new PropertyDescriptorsREF615()), new PropertySpec("CRW_Ongoing", true), new PropertySpec("ConPackRevision", "3.0"));

            // Reopening the project resets this type's parameter object to CRW_Ongoing false and
            // conn pack revision 3.2. The other type's object keeps its values.
            host.Pds.OpenProject("localhost", "Test", Guid.NewGuid().ToString());

            Assert.Equal(new object[] { false, "3.2" }, new[] { mine.Dso.GetPropertyValue("CRW_Ongoing"), mine.Dso.GetPropertyValue("ConPackRevision") });
            Assert.Equal(new object[] { true, "3.0" }, new[] { other.Dso.GetPropertyValue("CRW_Ongoing"), other.Dso.GetPropertyValue("ConPackRevision") });
        }
    }

    [Fact]
    public void GivesANewTransactionDispatcherAndTheIEDUMParts()
    {
        using (Host host = new Host())
        {
            Assert.IsType<TransactionDispatcher>(host.Tiger.GetTransactionDispatcher(host.Ied));
            // Each call creates a new dispatcher, so two calls never return the same instance.
            Assert.NotSame(host.Tiger.GetTransactionDispatcher(host.Ied), host.Tiger.GetTransactionDispatcher(host.Ied));
            Assert.IsType<IEDUMDispatcher>(host.Tiger.GetIEDUMDispatcher());
            Assert.IsType<IEDUMTypeDataBroker>(host.Tiger.GetIEDUMTypeDataBroker());
        }
    }
}
