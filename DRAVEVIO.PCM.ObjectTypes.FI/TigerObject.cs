/*
 * Plugs one IED object type into the host kernel. It answers the kernel's questions about names,
 * icon, accepted parents, properties and tool lists, and offers context-menu verbs: the
 * configuration wizard, a key-entry dialog, a fault record window and debug-only data-server and
 * display tests. Initialize must run first, because it stores the kernel that ObjectTools, the
 * verb handlers and the creation hook use, and it subscribes to project open and close so the
 * Guid-keyed caches are emptied per project. PropertyChange guards edits: it normalises the type
 * name and refuses bad SCL technical keys by throwing, which the key dialog relies on. The tools
 * offered depend on order code version, debug mode and framework version.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;

using DRAVEVIO.PCM.Utility.Exceptions;

using DRAVEVIO.PCM.Data.DataStructures;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.Data.Events;
using DRAVEVIO.PCM.Data.ProjectDataServer;

using DRAVEVIO.PCM.PCMConfigurationWizard;
using DRAVEVIO.PCM.PCMInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Attributes;
using DRAVEVIO.PCM.PCMInterfaces.Communication;
using DRAVEVIO.PCM.PCMInterfaces.Connectivity;
using DRAVEVIO.PCM.PCMInterfaces.Connectivity.CDS;
using DRAVEVIO.PCM.PCMInterfaces.Connectivity.MemoryHandling;
using DRAVEVIO.PCM.PCMInterfaces.Data.ParameterDataServer;
using DRAVEVIO.PCM.PCMInterfaces.Tools;
using DRAVEVIO.PCM.PCMInterfaces.Tools.CRW;
using DRAVEVIO.PCM.PCMInterfaces.Tools.DRInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Tools.GDEInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Tools.GDEInterfaces.GDECapability;
using DRAVEVIO.PCM.PCMInterfaces.Tools.IEDUM;
using DRAVEVIO.PCM.PCMInterfaces.Tools.MonitoringInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Tools.PST;
using DRAVEVIO.PCM.PCMInterfaces.Tools.SMTInterfaces.SMTCapability;
using DRAVEVIO.PCM.PCMInterfaces.UserManagement;
using DRAVEVIO.PCM.Tools.ACTInterfaces;
using DRAVEVIO.PCM.Tools.ICMInterfaces;

using DRAVEVIO.FI.ObjectTypes;
using DRAVEVIO.FI.FaultRecordTool;

using DRAVEVIO.PCM;
using DRAVEVIO.PCM.Data;

namespace DRAVEVIO.PCM.ObjectTypes.FI
{
  /// <summary>
  /// RER620A PCM600 Plugin
  /// </summary>
  ///
  public partial class TigerObject : GlobalizedObject, DRAVEVIO.PCM.ObjectTypes.FI.Tiger.IPropertyDescriptorBroker,
    DRAVEVIO.PCM.PCMInterfaces.IPCMObjectType_v3,
    DRAVEVIO.PCM.PCMInterfaces.IPCMObjectType_v2,
    DRAVEVIO.PCM.PCMInterfaces.IPCMObjectType,
    DRAVEVIO.PCM.PCMInterfaces.IPCMStructureHooks,
    System.IDisposable,
    DRAVEVIO.PCM.PCMInterfaces.Tools.PST.IPCMParameterDispatcherBrokerWithIedNso,
    DRAVEVIO.PCM.PCMInterfaces.Data.ParameterDataServer.IPCMParameterTypeDataBroker,
    DRAVEVIO.PCM.PCMInterfaces.Data.ParameterDataServer.IPCMParameterTypeDataInterfaceVersionBroker,
    DRAVEVIO.PCM.PCMInterfaces.Tools.MonitoringInterfaces.IPCMSignalMonitoringDispatcherBroker,
    DRAVEVIO.PCM.PCMInterfaces.Tools.DRInterfaces.IPCMDRDispatcherBroker,
    DRAVEVIO.PCM.PCMConfigurationWizard.IPCMConfigurationWizardBroker,
    DRAVEVIO.PCM.ObjectTypes.IPCMParameterForCommunicationBroker,
    DRAVEVIO.PCM.ObjectTypes.IPCMLanguageMappingBroker,
    DRAVEVIO.PCM.PCMInterfaces.Tools.PST.IPCMParameterDispatcherInterfaceVersionBroker,
    DRAVEVIO.PCM.Tools.ACTInterfaces.IPCMACTDispatcherBroker,
    DRAVEVIO.PCM.PCMInterfaces.Connectivity.CDS.IPCMCDSDispatcherBroker,
    DRAVEVIO.PCM.PCMInterfaces.Connectivity.CDS.IPCMCDSTypeDataBroker,
    DRAVEVIO.PCM.PCMInterfaces.Communication.IPCMCommunicationMode_v2,
    DRAVEVIO.PCM.Tools.LCT.ILCTDispatcherBroker,
    DRAVEVIO.PCM.PCMInterfaces.CMTInterfaces.ICMTBrokers,
    DRAVEVIO.PCM.PCMInterfaces.Connectivity.ISCLDispatcherBroker,
    DRAVEVIO.PCM.PCMInterfaces.Connectivity.ISCLTypeDataBroker,
    DRAVEVIO.PCM.PCMInterfaces.Tools.CRW.IPCMTransactionDispatcherBroker,
    DRAVEVIO.PCM.PCMInterfaces.Tools.IEDUM.IIEDUMDispatcherBroker,
    DRAVEVIO.PCM.PCMInterfaces.IPCMProjectHooks,
    DRAVEVIO.PCM.Tools.ICMInterfaces.ICMBroker,
    DRAVEVIO.PCM.PCMInterfaces.Tools.IPCMDocumentViewer,
    DRAVEVIO.PCM.ObjectTypes.IPCMGetLanguageMappedParameterDataBroker,
    DRAVEVIO.PCM.ObjectTypes.IPCMMenuForCommunicationBroker,
    DRAVEVIO.PCM.PCMInterfaces.IPCMLocalization_v3,
    DRAVEVIO.PCM.PCMInterfaces.IPCMLocalization_v2,
    DRAVEVIO.PCM.PCMInterfaces.IPCMLocalization,
    DRAVEVIO.PCM.PCMInterfaces.Tools.SMTInterfaces.SMTCapability.IPCMSMTCapabilityBroker,
    DRAVEVIO.PCM.PCMInterfaces.Connectivity.MemoryHandling.IPCMPaDSMemoryHandling,
    DRAVEVIO.PCM.PCMInterfaces.Tools.MonitoringInterfaces.IPCMEventListDispatcherBroker,
    DRAVEVIO.PCM.PCMInterfaces.Tools.GDEInterfaces.GDECapability.IPCMGDECapabilityBroker,
    DRAVEVIO.PCM.PCMInterfaces.Connectivity.MemoryHandling.IPCMCDSMemoryHandling
  {
    # region VARS
    // connpackVersion starts from this value, and the update verb writes connpackVersion into each
    // object's ConPackRevision property.
    private const string CONNPACK_CURRENT_VERSION = "3.2";

    // Folder name joined to the install root found by GetDescriptionFileDirectory and
    // GetThisDescriptionFileDirectory; AD_FILE_PATH is joined inside it to give the layout file
    // the ACT debug verbs load and save.
    public const string APPLICATION_DESIGNS_PATH = "Application Designs";
    public const string AD_FILE_PATH = "ad.xml";
    public const string AD_RES_PATH = "ad";

    private const string DEFAULT_IED_NAME = "TIGER";
    private const string DEFAULT_IED_NAME2 = "BAY1";

    // Backs IEDType; its value is copied once into the PropertyHandler during
    // IPCMObjectType.Initialize, so a later assignment here is not seen by that handler.
    private string _tigerType = "RER620A";
    private string _revisionTiger = PropertyDescriptors.DefaultRevision.ToString();
    private string productTypeCodeTiger = "";
    private string orderCodeTiger = "";

    private DRAVEVIO.PCM.ObjectTypes.FI.Tiger.Import import = new DRAVEVIO.PCM.ObjectTypes.FI.Tiger.Import();

    private static ResourceManager resourceManager = Dyn_TigerObject.ResourceManager;

    private IPCMKernel kernel = null;
    // Per-project cache keyed by object Guid; pds_OpenProjectPostEvent clears this one,
    // collectedParameters and ad_type_data_documents together.
    private Dictionary<Guid, Dictionary<Guid, bool>> nsosWithSGs = new Dictionary<Guid, Dictionary<Guid, bool>>();
    private Dictionary<Guid, Dictionary<string, List<IParameterTypeData>>> collectedParameters = new Dictionary<Guid, Dictionary<string, List<IParameterTypeData>>>();

    private Hashtable activeSGParameters = new Hashtable();

    // Released in Dispose together with the fault window.
    private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

    // Set by wizard_Click to the object the latest wizard was started for.
    private IPCMNavigatorStructureObject activeWizNso = null;

    private bool _isFinishClick = true;

    private string connpackVersion = CONNPACK_CURRENT_VERSION;
    private string appdata_version = "";
    private string connpackBuild = "";

    private string missingLocalizations = "\n**********\nFollowing stuff is missing from localization file: \n";


#region Measurements
    private long fileReadTime = 0;
    private long extraMenuBuilding = 0;

    private long parameterTypeDataReading = 0;
    private long menuTypeDataReading = 0;
    private long parameterReaderReading = 0;
    private long menubuilder = 0;


    private long parameterLooperCount = 0;
    private long parameterInnerLooperCount = 0;

    private long menuLooperCount = 0;
    private long menuInnerLooperCount = 0;
#endregion

    private List<string> sgParameterNames = new List<string>();
    private System.Collections.Hashtable ht_ad_type_data = new System.Collections.Hashtable();

    // Replaced on every wizard_Click, so only the most recently started wizard is referenced here.
    private PCMConfigurationWizard.PCMConfigurationWizard configWizard = null;
    private PropertyDescriptorCollection properties = null;

    private PropertyHandler propertyHandler = null;

    // Holds only the most recent window opened by faultVerb_Click; Dispose disposes that one if it
    // is still alive.
    private faultForm1 fault = null;

    private DRAVEVIO.PCM.ObjectTypes.FI.Tiger.ConPackUtilities.OrderCodeVersionInfo ocvi = null;

    private string assemblyLocation = string.Empty;
    private string completeFileLocation = string.Empty;
    private string languageFileLocation = string.Empty;

    #endregion

    private Dictionary<Guid, XmlDocument> ad_type_data_documents = new Dictionary<Guid, XmlDocument>();
    private List<String> l_SclDispTempFolders = new List<String>();
    #region Constructor
    /// <summary>
    /// Empty constructor.
    /// </summary>
    public TigerObject()
      : base(resourceManager)
    { }

    // Stores the kernel and subscribes to the concrete ProjectDataServer's project events. The
    // as-cast yields null if the kernel's data server is another type, and the subscription then
    // throws NullReferenceException. Each call adds another pair of handlers, so calling it twice
    // makes every project event clear the caches twice.
    public void Initialize(IPCMKernel ker)
    {
      kernel = ker;

      RemoveOnce_PossiblePreviousSubTypeConfigurations();

      ProjectDataServer pds = kernel.ProjectDataServer as ProjectDataServer;

      pds.OpenProjectPostEvent += new ProjectOpenedPostEventHandler(pds_OpenProjectPostEvent);
      pds.CloseProjectPostEvent += new ProjectClosedPostEventHandler(pds_CloseProjectPostEvent);
    }
    #endregion

    [Browsable(false)]
    public string[] DataServers
    {
      get
      {
        return null;
      }
    }

    [GlobalizedProperty("PrLbl_Description", Table = "Dyn_TigerObject.resx")]
    [LocalizableCategory("CaLbl_Appearance")]
    public string Description
    {
      get { return resourceManager.GetString("description"); }
    }

    [Browsable(false)]
    public bool Visible
    {
      get { return true; }
    }

    [LocalizableCategory("CaLbl_Appearance")]
    [GlobalizedProperty("PrLbl_Caption", Table = "Dyn_TigerObject.resx")]
    public string Caption
    {
      get { return resourceManager.GetString("caption"); }
    }

    // Fetches the globalized descriptors from the base class on each call and also keeps them in
    // the properties field; nso is not used.
    PropertyDescriptorCollection IPCMObjectType.GetProperties (IPCMNavigatorStructureObject nso)
    {
      properties = base.GetProperties();
      return properties;
    }

    // Builds the verb list afresh on each call, in a fixed order: wizard, debug data-server verbs,
    // key dialog, update and fault record, then the remaining debug tests. A verb appears only
    // when its condition below holds for the clicked object's kernel.
    public PCMVerbCollection GetVerbs(IPCMNavigatorStructureObject nso)
    {
      PCMVerbCollection pcmVerbs = new PCMVerbCollection();

      appdata_version = "";

      // Under the two codes checked here the wizard verb is offered only in debug mode; under any
      // other family it is always offered. This family test is case-sensitive, unlike the one for
      // the key dialog further down.
      if (nso.Kernel.ProductFamilyCode == "PCM600" || nso.Kernel.ProductID == "PCMFRAME")
      {
        if (nso.Kernel.DebugModeEnabled)
        {
          PCMVerb tempVerb = new PCMVerb(resourceManager.GetString("wizardname"));
          tempVerb.Click += new PCMVerbEventHandler(wizard_Click);
          pcmVerbs.Add(tempVerb);
        }
      }
      else
      {
        PCMVerb tempVerb = new PCMVerb(resourceManager.GetString("wizardname"));
        tempVerb.Click += new PCMVerbEventHandler(wizard_Click);
        pcmVerbs.Add(tempVerb);
      }

      if (nso.Kernel.DebugModeEnabled)
      {
        PCMVerb tempVerb = new PCMVerb("Populate CDS");
        tempVerb.Click += new PCMVerbEventHandler(debugger_Click);
        pcmVerbs.Add(tempVerb);
      }

      if (nso.Kernel.DebugModeEnabled)
      {
        PCMVerb tempVerb = new PCMVerb("Get CDS typedata");
        tempVerb.Click += new PCMVerbEventHandler(getProps_Click);
        pcmVerbs.Add(tempVerb);
      }

      // Every family except the one compared here, ignoring case, gets the key dialog verb;
      // ObjectCreate uses the same test to decide whether to start the wizard.
      if (string.Compare(nso.Kernel.ProductFamilyCode, "COM600", StringComparison.InvariantCultureIgnoreCase) != 0)
      {
        PCMVerb tempVerb = new PCMVerb(resourceManager.GetString("mnuSetIEDName"));
        tempVerb.Click += new PCMVerbEventHandler(setSCLTechnicalKey_Click);
        pcmVerbs.Add(tempVerb);
      }

      if (nso.Kernel.ProductFamilyCode == "PCM600")
      {
        // Accepts framework 2.2 or later: 2.1 fails both tests, 2.2 passes the second, and 3.0
        // passes the first whatever its minor number. The fault record verb below uses the
        // identical test.
        if (nso.Kernel.PCMFrameVersion.Major > 2 || (nso.Kernel.PCMFrameVersion.Major >= 2 && nso.Kernel.PCMFrameVersion.Minor >= 2))
        {
          PCMVerb updateVerb = new PCMVerb(resourceManager.GetString("mnuUpdateIED"));
          updateVerb.Click += new PCMVerbEventHandler(updateVerb_Click);
          pcmVerbs.Add(updateVerb);
        }

        if (nso.Kernel.PCMFrameVersion.Major > 2 || (nso.Kernel.PCMFrameVersion.Major >= 2 && nso.Kernel.PCMFrameVersion.Minor >= 2))
        {
          PCMVerb updateVerb = new PCMVerb(resourceManager.GetString("mnuFaultRecordTool"));
          updateVerb.Click += new PCMVerbEventHandler(faultVerb_Click);
          pcmVerbs.Add(updateVerb);
        }
      }

      if (nso.Kernel.DebugModeEnabled)
      {
        PCMVerb tempVerb = new PCMVerb("Add Type Data");
        tempVerb.Click += new PCMVerbEventHandler(typeDataImporter_Click);
        pcmVerbs.Add(tempVerb);
      }

      if (nso.Kernel.DebugModeEnabled)
      {
        PCMVerb tempVerb = new PCMVerb("GDE Read Test");
        tempVerb.Click += new PCMVerbEventHandler(gde_debugger_Click);
        pcmVerbs.Add(tempVerb);

        PCMVerb tempVerbWriteTest = new PCMVerb("GDE Write Test");
        tempVerbWriteTest.Click += new PCMVerbEventHandler(gde_debugger2_Click);
        pcmVerbs.Add(tempVerbWriteTest);
      }

      if (nso.Kernel.DebugModeEnabled)
      {
        PCMVerb tempVerb = new PCMVerb("Load ACT layout..");
        tempVerb.Click += new PCMVerbEventHandler(act_layout_load_Click);
        pcmVerbs.Add(tempVerb);

        PCMVerb tempVerb2 = new PCMVerb("Save ACT layout..");
        tempVerb2.Click += new PCMVerbEventHandler(act_layout_save_Click);
        pcmVerbs.Add(tempVerb2);
      }

      return pcmVerbs;
    }
    #region IPCMObjectType Members
    [Browsable(false)]
    public string Name
    {
      get
      {
        return "RER620A";
      }
    }

    [PCMPropertyAppendContent(true)]
    [Browsable(false)]
    public string[] ObjectTools
    {
      get
      {
        // Uses the active structure's selected object rather than an object passed in, so the
        // answer follows the navigator's current selection and needs kernel to be set.
        return GetConnPackObjectTools(kernel.Navigator.ActiveStructure.SelectedObject);
      }
    }
    
    // Chooses the tool names shown for an object. It returns null when kernel is unset or the
    // active structure is neither the workplace nor the engineering structure; the workplace
    // structure gets only the wizard tool.
    private string[] GetConnPackObjectTools(IPCMNavigatorStructureObject nso)
    {      
      appdata_version = "";

      if (kernel != null)
      {
        if (kernel.Navigator.ActiveStructure.StructureType == DataStructureType.WorkPlaceStructure)
        {
          return new string[] { "LNWizard" };
        }
        else if (kernel.Navigator.ActiveStructure.StructureType == DataStructureType.EngineeringStructure)
        {
          // The order code version picks the list: A gives eight tools, B adds ICM in debug mode,
          // and any other value adds GDE, plus ICM in debug mode, for up to ten tools.
          string version = Tiger.ConPackUtilities.ConPackUtilities.GetOrderCodeVersion(nso);
          Version pcmframeVersion = kernel.PCMFrameVersion;
          if (version == "A")
          {
            return new string[] { "PST",
                                "Signal Monitoring",
                                "DRHToolPCM600",
                                "ACTMain",
                                "SMT",
                                "CommunicationManagmentTool",
                                "IedUmConfigurationTool",
                                "CMTFor61850"
                              };
          }
          else if (version == "B")
          {
            if (kernel.DebugModeEnabled)
            {
              return new string[] { "PST",
                                  "Signal Monitoring",
                                  "DRHToolPCM600",
                                  "ICM",
                                  "ACTMain",
                                  "SMT",
                                  "CommunicationManagmentTool",
                                  "IedUmConfigurationTool",
                                  "CMTFor61850"
                                };
            }
            else
            {
              // Passes for framework 2.4 or later, e.g. 2.3 fails and 3.0 passes; for version B
              // both branches return the same eight tools.
              if (pcmframeVersion.Major > 2 || (pcmframeVersion.Major >= 2 && pcmframeVersion.Minor >= 4))
              {
                return new string[] { "PST",
                                      "Signal Monitoring",
                                      "DRHToolPCM600",
                                      "ACTMain",
                                      "SMT",
                                      "CommunicationManagmentTool",
                                      "IedUmConfigurationTool",
                                      "CMTFor61850"
                  };
              }
              else
              {
                return new string[] { "PST",
                                      "Signal Monitoring",
                                      "DRHToolPCM600",
                                      "ACTMain",
                                      "SMT",
                                      "CommunicationManagmentTool",
                                      "IedUmConfigurationTool",
                                      "CMTFor61850"
                  };
              }
            }
          }
          else
          {
            if (kernel.DebugModeEnabled)
            {
              return new string[] { "PST",
                                  "Signal Monitoring",
                                  "DRHToolPCM600",
                                  "GDE",
                                  "ICM",
                                  "ACTMain",
                                  "SMT",
                                  "CommunicationManagmentTool",
                                  "IedUmConfigurationTool",
                                  "CMTFor61850"
                                };
            }
            else
            {
              // Same 2.4 test as above; here both branches return the same nine tools including
              // GDE.
              if (pcmframeVersion.Major > 2 || (pcmframeVersion.Major >= 2 && pcmframeVersion.Minor >= 4))
              {
                return new string[] { "PST",
                                      "Signal Monitoring",
                                      "DRHToolPCM600",
                                      "GDE",
                                      "ACTMain",
                                      "SMT",
                                      "CommunicationManagmentTool",
                                      "IedUmConfigurationTool",
                                      "CMTFor61850"
                  };
              }
              else
              {
                return new string[] { "PST",
                                    "Signal Monitoring",
                                    "DRHToolPCM600",
                                    "GDE",
                                    "ACTMain",
                                    "SMT",
                                    "CommunicationManagmentTool",
                                    "IedUmConfigurationTool",
                                    "CMTFor61850"
                  };
              }
            }
          }
        }
        // Reached only in the engineering or workplace branch chain when neither structure type
        // matched.
        return null;
      }
      return null;
    }

    [Browsable(false)]
    public DataStructureObjectType Type
    {
      get
      {
        // GetParentIEDNso climbs the tree until it meets an object of this data structure type, so
        // this value marks where that climb stops.
        return DataStructureObjectType.MasterProtection;
      }
    }

    public string GetMemberObjectType(IPCMNavigatorStructureObject nso)
    {
      return "IED";
    }

    [Browsable(false)]
    public bool ParentControlByTypeEnabled
    {
      get { return true; }
    }

    [Browsable(false)]
    public bool ParentControlByNameEnabled
    {
      get { return true; }
    }
    #endregion
    [Browsable(false)]
    public string Group
    {
      get { return resourceManager.GetString("group"); }
    }

    [Browsable(false)]
    public Image Icon
    {
      get
      {
        // Loads a new Image from disk on each read. The path climbs twice from the assembly's
        // folder: for an assembly in A/B/C the icon is read from A, the same root
        // GetDescriptionFileDirectory reaches. A missing file makes Image.FromFile throw.
        return Image.FromFile(Path.Combine(Directory.GetParent(Path.GetDirectoryName(this.GetType().Assembly.Location)).Parent.FullName, "RER620Icon.ico"));
      }
    }

    #region IPCMObjectType Members
    // Workplace structures accept only a workplace parent, engineering structures accept a
    // subnetwork or a bay, and any other structure type gets null.
    public DataStructureObjectType[] GetAcceptedParentsByType(DataStructureType dst)
    {
      if (dst.Equals(DataStructureType.WorkPlaceStructure))
      {
        return new DataStructureObjectType[]{DataStructureObjectType.Workplace};
      }
      else if (dst.Equals(DataStructureType.EngineeringStructure))
      {
        return new DataStructureObjectType[] { DataStructureObjectType.SCLSubnetwork, DataStructureObjectType.Bay };
      }
      return null;
    }

    // Returns the same three names for every structure type; dst is not used.
    public string[] GetAcceptedParentsByName(DataStructureType dst)
    {
      return new string[]{"IEC61850 Subnetwork", "Bay", "IEDGroup"};
    }
    #endregion

    // Runs the shared Initialize, then builds the PropertyHandler that GetProperties(nso) returns,
    // copying the current revision and type into it once.
    void IPCMObjectType.Initialize(IPCMKernel kernel)
    {
      Initialize(kernel);
      propertyHandler = new PropertyHandler(kernel);
      propertyHandler.RevisionTiger = RevisionTiger;
      propertyHandler.IEDType = IEDType;
    }

    // Returns null until IPCMObjectType.Initialize has built the handler; the same handler is
    // returned for every object.
    public object GetProperties(IPCMNavigatorStructureObject nso)
    {
      return propertyHandler;
    }

    public void ObjectCaptionChange(IPCMNavigatorStructureObject selectedNso, string currentCaption, string newCaption)
    {
    }

    public void PropertyChange(string tableName, string propertyName, object oldPropertyValue, object newPropertyValue, IPCMNavigatorStructureObject selectedNso)
    {
      // Only IEDType is normalised here; the key checks below are a separate block and throw to
      // refuse a value.
      if (propertyName == "IEDType")
      {
        // An unchanged type returns before any lookup or write. A null old value, as on initial
        // population, counts as a change.
        if (object.Equals(oldPropertyValue, newPropertyValue))
          return;

        object choice = null;
        bool found = false;

        // Compares the new value with the descriptor's type enum names ignoring case and stores
        // the enum's own spelling, so a name typed in lower case is saved with the casing the enum
        // declares.
        foreach (string name in Enum.GetNames(this.GetDescriptor().GetTypeEnum()))
        {
          if (name.ToUpperInvariant().Equals(newPropertyValue.ToString().ToUpperInvariant()))
          {
            choice = name;
            found = true;
            break;
          }
        }

        if (found)
        {
          selectedNso.Dso.SetPropertyValue(propertyName, tableName, choice);
        }
        else
        {
          // No match: a warning PCMToolException is created but not thrown, and the property
          // spec's default is then written in place of the rejected value.
          new PCMToolException(newPropertyValue.ToString() + resourceManager.GetString("isNotValidPropertyFor") + resourceManager.GetString("IEDType"), Utility.Logging.Category.Warning);

          // A failure writing the default is only recorded at Debug level, so PropertyChange still
          // returns normally.
          try
          {
            selectedNso.Dso.SetPropertyValue(propertyName, tableName, selectedNso.Dso.GetPropertySpec(propertyName).DefaultValue);
          }
          catch(Exception ex)
          {
            new PCMToolException("Error setting default value to property {" + propertyName + "}, value {" + selectedNso.Dso.GetPropertySpec(propertyName).DefaultValue + "}, exception message { " + ex.Message + "}", Utility.Logging.Category.Debug);     
          }
        }
      }

      // Key checks run only for objects whose type name equals this one, ignoring case.
      if (selectedNso.PCMObjectType.Name.Equals(this.Name, StringComparison.InvariantCultureIgnoreCase))
      {
        if (propertyName.Equals("SCLTechnicalKey"))
        {
          // A null old or new value returns before any check, so such a change is never refused.
          if (oldPropertyValue == null || newPropertyValue == null)
          {
            return;
          }  

          // An empty key throws before the pattern tests; the exception goes back to whoever set
          // the value, which keeps the old key.
          if (string.IsNullOrEmpty(newPropertyValue.ToString()))
          {
            throw new Exception(resourceManager.GetString("EmptyTechnicalKey"));
          }          

          string input = newPropertyValue.ToString();

          // The two patterns allow only ASCII letters, digits and underscores, with no leading
          // digit: Bay_1 passes, 1Bay and Bay-1 throw. The length rule then allows at most 20
          // characters, so a 21-character key throws even when every character is legal.
          Regex regExIllegalChars = new Regex("[^a-zA-Z_0-9]", RegexOptions.CultureInvariant);
          Regex regExFirstCharNotDigit = new Regex("^[0-9]", RegexOptions.CultureInvariant);

          if (regExIllegalChars.IsMatch(input) || regExFirstCharNotDigit.IsMatch(input))
          {
            throw new Exception(resourceManager.GetString("illegalChars"));
          }

          if (input.Length > 20)
          {
            throw new Exception(resourceManager.GetString("tooManyChars"));
          }
        }
      }
    }

    public void ObjectDelete(IPCMNavigatorStructureObject parentNso, IPCMNavigatorStructureObject sentencedToDeathNso, HookPhase phase)
    {
    }

    // In the PRE phase only the kernel is taken from the parent. In POST the user management tool
    // decides whether the wizard opens at once for the new object, skipped for the same excluded
    // family as the key verb. POST relies on kernel being set by PRE or Initialize, and the direct
    // cast throws if the UMS tool is another type.
    public void ObjectCreate(IPCMNavigatorStructureObject parentNso, IPCMNavigatorStructureObject newNso, HookPhase phase)
    {
      if (phase == HookPhase.PRE)
      {
        kernel = parentNso.Kernel;
      }
      else if (phase == HookPhase.POST)
      {
        IPCMUserManagement toolUMS = (IPCMUserManagement)kernel.GetToolDescriptorInstance("UMS");

        if (toolUMS.ShowWizards)
        {
          if (string.Compare(parentNso.Kernel.ProductFamilyCode, "COM600", StringComparison.InvariantCultureIgnoreCase) != 0)
          {
            wizard_Click(null, new PCMVerbEventArgs(newNso));
          }
        }
      }
    }

    public void ObjectCopy(IPCMNavigatorStructureObject sourceNso, IPCMNavigatorStructureObject newParentNso, IPCMNavigatorStructureObject newNso, HookPhase phase)
    {
    }

    public void ObjectMove(IPCMNavigatorStructureObject toBeMovedNso, IPCMNavigatorStructureObject sourceParentNso, IPCMNavigatorStructureObject targetParentNso, HookPhase phase)
    {
    }

    public void ObjectInsert(IPCMNavigatorStructureObject toBeMovedNso, IPCMNavigatorStructureObject sourceParentNso, IPCMNavigatorStructureObject targetParentNso, HookPhase phase)
    {
    }
    #region Properties
    [GlobalizedProperty("PrLbl_IEDType", Table = "Dyn_TigerObject.resx")]
    [Browsable(false)]
    [LocalizableCategory("CaLbl_Hardware")]
    public string IEDType
    {
      get { return _tigerType; }
      set { _tigerType = value; }
    }

    [Browsable(false)]
    [GlobalizedProperty("PrLbl_Revision", Table = "Dyn_TigerObject.resx")]
    [LocalizableCategory("CaLbl_Hardware")]
    public string RevisionTiger
    {
      get { return _revisionTiger; }
      set { _revisionTiger = value; }
    }

    [LocalizableCategory("CaLbl_OrderCode")]
    [GlobalizedProperty("PrLbl_OrderCode", Table = "Dyn_TigerObject.resx")]
    [ReadOnly(true)]
    public string OrderCode
    {
      get { return orderCodeTiger; }
      set { orderCodeTiger = value; }
    }
    
    [Browsable(false)]
    [GlobalizedProperty("PrLbl_ProductTypeCode", Table = "Dyn_TigerObject.resx")]
    [ReadOnly(true)]
    [LocalizableCategory("CaLbl_OrderCode")]
    public string ProductTypeCode
    {
      get { return productTypeCodeTiger; }
      set { productTypeCodeTiger = value; }
    }

    [Browsable(false)]
    public string ConPackRevision
    {
      get 
      {
        return connpackVersion;
      }
    }

    [Browsable(false)]
    public string ConPackBuild
    {
      get 
      {
        return connpackBuild;
      }
    }

    #endregion

    #region Methods

    // Replaces only the first BrowsableAttribute in the spec's array; a spec without one is left
    // unchanged.
    private static void SetBrowsableAttribute(DRAVEVIO.PCM.Data.PropertySpec ps, bool yes)
    {
      for (int i = 0; i < ps.Attributes.Length; i++)
      {
        if (ps.Attributes[i] is BrowsableAttribute)
        {
          ps.Attributes[i] = yes ? BrowsableAttribute.Yes : BrowsableAttribute.No;
          return;
        }
      }
    }



    //  Check if ACT found from Tools
    private bool CheckACTAvailabilityInTools()
    {
      // Reads ObjectTools, which reflects the navigator's current selection; a null list or one
      // without ACTMain in any casing gives false, and the ACT verbs then do nothing.
      string act = "ACTMain";

      if (this.ObjectTools != null)
      {
          foreach (string tool in this.ObjectTools)
        {
          if (tool.Equals(act, StringComparison.InvariantCultureIgnoreCase))
          {
            return true;
          }
        }
      }

      return false;
    }

    // Finds the application designs folder for the IED above nso: the assembly of that IED's
    // object type is located and three levels are climbed from the file, so A/B/C/x.dll gives
    // A/Application Designs. Any failure, including no IED found, returns an empty string, and
    // Path.Combine then leaves AD_FILE_PATH as a bare relative name.
    private string GetDescriptionFileDirectory(IPCMNavigatorStructureObject nso)
    {
      string temp = "";
      string diaDir = "";

      try
      {
        temp = nso.Kernel.GetObjectTypeDescriptorInstance(GetParentIEDNso(nso).PCMObjectType.Name).GetType().Assembly.Location;

        temp = Directory.GetParent(temp).Parent.Parent.FullName;

        diaDir = Path.Combine(temp, TigerObject.APPLICATION_DESIGNS_PATH);
      }
      catch
      {
      }

      return diaDir;
    }

    // Same climb as GetDescriptionFileDirectory, but from this class's own assembly, so no
    // navigator object is needed.
    private string GetThisDescriptionFileDirectory()
    {
      string temp = "";
      string diaDir = "";

      try
      {
        temp = this.GetType().Assembly.Location;

        temp = Directory.GetParent(temp).Parent.Parent.FullName;

        diaDir = Path.Combine(temp, TigerObject.APPLICATION_DESIGNS_PATH);
      }
      catch
      {
      }

      return diaDir;
    }

    // Climbs from the selected object, itself included, to the nearest MasterProtection object.
    // Reaching the root or a ProtocolServerNode returns null, and so does any exception during the
    // walk, such as one from a null Dso.
    private IPCMNavigatorStructureObject GetParentIEDNso(IPCMNavigatorStructureObject selectedNso)
    {
      IPCMNavigatorStructureObject parent = selectedNso;

      try
      {
        while (!(parent.Dso.DataStructureObjectType == DataStructureObjectType.MasterProtection))
        {
          parent = parent.GetParent();

          if (parent == null || parent.Dso.DataStructureObjectType == DataStructureObjectType.ProtocolServerNode)
          {
            parent = null;
            break;
          }
        }
      }
      catch
      {
        parent = null;
      }
      return parent;
    }

    #endregion

    #region IPropertyDescriptorBroker Members
    // Creates a fresh PropertyDescriptors on each call, so the IEDType check and the update verb
    // each work on their own instance.
    public Tiger.IPropertyDescriptor GetDescriptor()
    {
      return new PropertyDescriptors();
    }
    #endregion

    #region IDisposable Members
    // Disposes the timer and only the latest fault window, skipping it when none was opened or it
    // is already disposed.
    public void Dispose()
    {
      timer.Dispose();

      if (fault != null && !fault.IsDisposed)
      {
        fault.Dispose();
      }
    }
    #endregion

    #region Project events
    // The caches hold one project's objects by Guid, so they are dropped when a project opens or
    // closes.
    private void pds_OpenProjectPostEvent(object sender, EventArgs e)
    {
      ad_type_data_documents.Clear();
      collectedParameters.Clear();
      nsosWithSGs.Clear();
    }

    // Closing clears the same caches as opening, so nothing keyed to a closed project stays
    // behind.
    private void pds_CloseProjectPostEvent(object sender, EventArgs e)
    {
      pds_OpenProjectPostEvent(sender, e);
    }

    private void RemoveOnce_PossiblePreviousSubTypeConfigurations()
    {
      // Nothing in this version shows what earlier sub-type configurations were or where they lie.
    }
    #endregion

    #region Verb handlers
    // Each call starts a new wizard for the given object; ObjectCreate calls this with a null
    // sender right after a new object is made.
    private void wizard_Click(object sender, PCMVerbEventArgs e)
    {
      activeWizNso = e.Nso;
      configWizard = new PCMConfigurationWizard.PCMConfigurationWizard(e.Nso);
      configWizard.Start();
    }

    // OK sets the typed key through the Dso, so that PropertyChange takes or refuses it; a
    // refusal goes on to the host and the old key stays. Cancel changes nothing.
    private void setSCLTechnicalKey_Click(object sender, PCMVerbEventArgs e)
    {
      using (Form prompt = new Form())
      {
        TextBox keyBox = new TextBox();
        Button ok = new Button();
        Button cancel = new Button();

        // Convert.ToString turns a null key into an empty string, so the box starts empty instead
        // of failing.
        keyBox.Text = Convert.ToString(e.Nso.Dso.GetPropertyValue("SCLTechnicalKey"));
        keyBox.SetBounds(10, 10, 200, 20);
        ok.Text = "OK";
        ok.DialogResult = DialogResult.OK;
        ok.SetBounds(10, 40, 95, 25);
        cancel.Text = "Cancel";
        cancel.DialogResult = DialogResult.Cancel;
        cancel.SetBounds(115, 40, 95, 25);

        prompt.Text = resourceManager.GetString("mnuSetIEDName");
        prompt.ClientSize = new Size(220, 75);
        prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
        prompt.Controls.AddRange(new Control[] { keyBox, ok, cancel });
        // These two settings make Enter and Escape act as OK and Cancel.
        prompt.AcceptButton = ok;
        prompt.CancelButton = cancel;

        if (prompt.ShowDialog() == DialogResult.OK)
        {
          e.Nso.Dso.SetPropertyValue("SCLTechnicalKey", keyBox.Text);
        }
      }
    }

    // Stamps the object with the descriptor's default revision and the current connection pack
    // version, both as strings.
    private void updateVerb_Click(object sender, PCMVerbEventArgs e)
    {
      e.Nso.Dso.SetPropertyValue("RevisionTiger", GetDescriptor().GetDefaultRevision().ToString());
      e.Nso.Dso.SetPropertyValue("ConPackRevision", connpackVersion);
    }

    // Each click opens a new non-modal window titled with the object's key and replaces the
    // reference held in fault.
    private void faultVerb_Click(object sender, PCMVerbEventArgs e)
    {
      fault = new faultForm1();
      fault.Text = resourceManager.GetString("mnuFaultRecordTool") + " - " + e.Nso.Dso.GetPropertyValue("SCLTechnicalKey");
      fault.Show();
    }

    // Debug-only: asks the configuration data server to populate the object; the service is cast
    // directly, so a service of another type throws InvalidCastException.
    private void debugger_Click(object sender, PCMVerbEventArgs e)
    {
      ((PCMInterfaces.CDSInterfaces.IPCMConfigurationDataServer)kernel.GetServiceTool("ConfigurationDataServer")).Populate(e.Nso);
    }

    // Debug-only: shows the type data text returned by the configuration data server in a message
    // box.
    private void getProps_Click(object sender, PCMVerbEventArgs e)
    {
      MessageBox.Show(((PCMInterfaces.CDSInterfaces.IPCMConfigurationDataServer)kernel.GetServiceTool("ConfigurationDataServer")).GetTypeData(e.Nso), "Get CDS typedata");
    }

    private void typeDataImporter_Click(object sender, PCMVerbEventArgs e)
    {
      ((IPCMParameterDataServer)kernel.GetServiceTool("ParameterDataServer")).AddTypeData(e.Nso);
    }

    // Debug-only GDE tests: the read test shows the returned display text, while the write test
    // shows nothing.
    private void gde_debugger_Click(object sender, PCMVerbEventArgs e)
    {
      MessageBox.Show(((IPCMGDETool)kernel.GetToolDescriptorInstance("GDE")).ReadDisplay(e.Nso), "GDE Read Test");
    }

    private void gde_debugger2_Click(object sender, PCMVerbEventArgs e)
    {
      ((IPCMGDETool)kernel.GetToolDescriptorInstance("GDE")).WriteDisplay(e.Nso);
    }

    // Both ACT verbs use the layout file under the IED's application designs folder and do nothing
    // when the current selection's tools lack ACT.
    private void act_layout_load_Click(object sender, PCMVerbEventArgs e)
    {
      if (CheckACTAvailabilityInTools())
      {
        ((IPCMACTTool)kernel.GetToolDescriptorInstance("ACTMain")).LoadLayout(e.Nso, Path.Combine(GetDescriptionFileDirectory(e.Nso), AD_FILE_PATH));
      }
    }

    private void act_layout_save_Click(object sender, PCMVerbEventArgs e)
    {
      if (CheckACTAvailabilityInTools())
      {
        ((IPCMACTTool)kernel.GetToolDescriptorInstance("ACTMain")).SaveLayout(e.Nso, Path.Combine(GetDescriptionFileDirectory(e.Nso), AD_FILE_PATH));
      }
    }
    #endregion
  }
}
