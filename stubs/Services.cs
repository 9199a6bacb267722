// Stand-in for the PCM host framework, not the host itself: the project data server, the host
// tools and services that the RER620A object type reaches through the kernel, the configuration
// wizard, and the host log (standard error). The tools keep what is written to them, so that it
// can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.PCM.Data;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.Data.Events;
using DRAVEVIO.PCM.PCMInterfaces;
using DRAVEVIO.PCM.Utility.Logging;

namespace DRAVEVIO.PCM.Utility.Logging
{
    public enum Category
    {
        Debug,
        Warning,
        Error
    }
}

namespace DRAVEVIO.PCM.Utility.Exceptions
{
    /// <summary>
    /// Constructing one writes its message and category to the host log.
    /// </summary>
    public class PCMToolException : Exception
    {
        public PCMToolException(string message, Category category)
            : base(message)
        {
            Console.Error.WriteLine(category + ": " + message);
        }
    }
}

namespace DRAVEVIO.PCM.Data.Events
{
    public delegate void ProjectOpenedPostEventHandler(object sender, EventArgs e);

    public delegate void ProjectClosedPostEventHandler(object sender, EventArgs e);
}

namespace DRAVEVIO.PCM.Data.ProjectDataServer
{
    public class ProjectDataServer
    {
        private readonly PCMKernel kernel;

        public ProjectDataServer(PCMKernel kernel)
        {
            this.kernel = kernel;
        }

        public event ProjectOpenedPostEventHandler OpenProjectPostEvent;

        public event ProjectClosedPostEventHandler CloseProjectPostEvent;

        public void OpenProject(string serverName, string projectName, string projectGuidValue)
        {
            if (OpenProjectPostEvent != null)
            {
                OpenProjectPostEvent(this, EventArgs.Empty);
            }
            foreach (object objectType in kernel.ObjectTypes.Values)
            {
                IPCMProjectHooks hooks = objectType as IPCMProjectHooks;
                if (hooks != null)
                {
                    hooks.ProjectOpen(serverName, projectName, projectGuidValue, HookPhase.Posthook);
                }
            }
        }

        public void CloseProject()
        {
            if (CloseProjectPostEvent != null)
            {
                CloseProjectPostEvent(this, EventArgs.Empty);
            }
        }
    }
}

namespace DRAVEVIO.PCM.PCMInterfaces.CDSInterfaces
{
    public delegate void CDSResyncControlsEventHandler(object sender, IPCMNavigatorStructureObject nso);

    public interface IPCMConfigurationDataServer
    {
        event CDSResyncControlsEventHandler CDSResyncControlsEvent;
        void Populate(IPCMNavigatorStructureObject nso);
        string GetTypeData(IPCMNavigatorStructureObject nso);
    }

    /// <summary>
    /// Populating takes the object's current properties as its type data, then resyncs the
    /// object's controls.
    /// </summary>
    public class ConfigurationDataServer : IPCMConfigurationDataServer
    {
        private readonly Dictionary<Guid, string> typeData = new Dictionary<Guid, string>();

        public event CDSResyncControlsEventHandler CDSResyncControlsEvent;

        public void Populate(IPCMNavigatorStructureObject nso)
        {
            typeData[nso.GuidValue] = nso.Dso.ToString();
            if (CDSResyncControlsEvent != null)
            {
                CDSResyncControlsEvent(this, nso);
            }
        }

        public string GetTypeData(IPCMNavigatorStructureObject nso)
        {
            string data;
            typeData.TryGetValue(nso.GuidValue, out data);
            return data;
        }
    }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Data.ParameterDataServer
{
    public interface IParameterTypeData { }

    public interface IPCMParameterTypeDataBroker { }

    public interface IPCMParameterTypeDataInterfaceVersionBroker { }

    public interface IPCMParameterDataServer
    {
        void AddTypeData(IPCMNavigatorStructureObject nso);
    }

    /// <summary>
    /// An object's type data is a parameter object of its object type under the parameter
    /// structure's root. The host adds it itself, so no structure hook runs for it.
    /// </summary>
    public class ParameterDataServer : IPCMParameterDataServer
    {
        private readonly IPCMKernel kernel;

        public ParameterDataServer(IPCMKernel kernel)
        {
            this.kernel = kernel;
        }

        public void AddTypeData(IPCMNavigatorStructureObject nso)
        {
            NavigatorStructureObject root = (NavigatorStructureObject)kernel.Navigator.GetStructure(DataStructureType.ParameterStructure).GetRoot();
            root.GetChildren().Add(new NavigatorStructureObject(kernel, root, nso + " parameters", DataStructureObjectType.ParameterNso, nso.PCMObjectType, new PropertySpec[]
            {
                new PropertySpec("CRW_Ongoing", false),
                new PropertySpec("ConPackRevision", nso.Dso.GetPropertyValue("ConPackRevision"))
            }));
        }
    }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools.GDEInterfaces
{
    public interface IPCMGDETool
    {
        string ReadDisplay(IPCMNavigatorStructureObject nso);
        void WriteDisplay(IPCMNavigatorStructureObject nso);
    }

    /// <summary>
    /// Writing an object's display takes its current properties; reading gives what was last
    /// written, or null.
    /// </summary>
    public class GDETool : IPCMGDETool
    {
        private readonly Dictionary<Guid, string> displays = new Dictionary<Guid, string>();

        public string ReadDisplay(IPCMNavigatorStructureObject nso)
        {
            string display;
            displays.TryGetValue(nso.GuidValue, out display);
            return display;
        }

        public void WriteDisplay(IPCMNavigatorStructureObject nso)
        {
            displays[nso.GuidValue] = nso.Dso.ToString();
        }
    }
}

namespace DRAVEVIO.PCM.Tools.ACTInterfaces
{
    public interface IPCMACTDispatcherBroker { }

    public interface IPCMACTTool
    {
        void LoadLayout(IPCMNavigatorStructureObject nso, string path);
        void SaveLayout(IPCMNavigatorStructureObject nso, string path);
    }

    /// <summary>
    /// Keeps each object's layout as loaded from a file; saving writes it back, empty for an
    /// object whose layout was never loaded.
    /// </summary>
    public class ACTTool : IPCMACTTool
    {
        private readonly Dictionary<Guid, string> layouts = new Dictionary<Guid, string>();

        public void LoadLayout(IPCMNavigatorStructureObject nso, string path)
        {
            layouts[nso.GuidValue] = File.ReadAllText(path);
        }

        public void SaveLayout(IPCMNavigatorStructureObject nso, string path)
        {
            string layout;
            layouts.TryGetValue(nso.GuidValue, out layout);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, layout ?? "");
        }
    }
}

namespace DRAVEVIO.PCM.PCMInterfaces.UserManagement
{
    public interface IPCMUserManagement
    {
        bool ShowWizards { get; }
    }

    public class UserManagementTool : IPCMUserManagement
    {
        public bool ShowWizards { get; set; }
    }
}

namespace DRAVEVIO.PCM.PCMConfigurationWizard
{
    public interface IPCMConfigurationWizardBroker { }

    /// <summary>
    /// No window: starting it notes, in the host log, the object it was started for.
    /// </summary>
    public class PCMConfigurationWizard
    {
        private readonly IPCMNavigatorStructureObject nso;

        public PCMConfigurationWizard(IPCMNavigatorStructureObject nso)
        {
            this.nso = nso;
        }

        public void Start()
        {
            Console.Error.WriteLine("Configuration wizard started for " + nso);
        }
    }
}
