// Stand-in for the PCM host framework, not the host itself: the kernel with its registries of
// tools, services and object types, the navigator with its structures, and the structure objects
// with the data structure objects that hold their properties.
using System;
using System.Collections.Generic;
using DRAVEVIO.PCM.Data;
using DRAVEVIO.PCM.Data.DataStructures;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.PCMInterfaces.CDSInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Data.ParameterDataServer;
using DRAVEVIO.PCM.PCMInterfaces.Tools.GDEInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.UserManagement;
using DRAVEVIO.PCM.Tools.ACTInterfaces;

namespace DRAVEVIO.PCM.Data.EnumTypes
{
    public enum DataStructureType
    {
        WorkPlaceStructure,
        EngineeringStructure,
        ParameterStructure
    }

    public enum DataStructureObjectType
    {
        Project,
        Workplace,
        SCLSubnetwork,
        Bay,
        MasterProtection,
        ProtocolServerNode,
        ParameterNso
    }

    public enum HookPhase
    {
        PRE,
        POST,
        Posthook
    }
}

namespace DRAVEVIO.PCM.Data
{
    public class PropertySpec
    {
        public PropertySpec(string name, object defaultValue)
        {
            Name = name;
            DefaultValue = defaultValue;
            Attributes = new Attribute[0];
        }

        public string Name { get; private set; }

        public object DefaultValue { get; private set; }

        public Attribute[] Attributes { get; set; }
    }
}

namespace DRAVEVIO.PCM.Data.DataStructures
{
    using DRAVEVIO.PCM.PCMInterfaces;

    /// <summary>
    /// The properties of one structure object. They start at their specs' default values, and a
    /// change runs the object type's PropertyChange hook, which may refuse it by throwing.
    /// </summary>
    public class DataStructureObject
    {
        private readonly IPCMNavigatorStructureObject nso;
        private readonly Dictionary<string, PropertySpec> specs = new Dictionary<string, PropertySpec>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public DataStructureObject(IPCMNavigatorStructureObject nso, DataStructureObjectType type, PropertySpec[] specs)
        {
            this.nso = nso;
            DataStructureObjectType = type;
            foreach (PropertySpec spec in specs)
            {
                this.specs[spec.Name] = spec;
                values[spec.Name] = spec.DefaultValue;
            }
        }

        public DataStructureObjectType DataStructureObjectType { get; private set; }

        public bool HasProperty(string name)
        {
            return specs.ContainsKey(name);
        }

        public PropertySpec GetPropertySpec(string name)
        {
            return specs[name];
        }

        public object GetPropertyValue(string name)
        {
            object value;
            values.TryGetValue(name, out value);
            return value;
        }

        public void SetPropertyValue(string name, object value)
        {
            SetPropertyValue(name, null, value);
        }

        /// <summary>
        /// The new value is stored before the hook runs, so a value that the hook sets again from
        /// inside is the one that stays. If the hook throws, the old value is put back.
        /// </summary>
        public void SetPropertyValue(string name, string table, object value)
        {
            object old = GetPropertyValue(name);
            values[name] = value;
            IPCMStructureHooks hooks = nso.PCMObjectType as IPCMStructureHooks;
            try
            {
                if (hooks != null)
                {
                    hooks.PropertyChange(table, name, old, value, nso);
                }
            }
            catch
            {
                values[name] = old;
                throw;
            }
        }

        public override string ToString()
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            return string.Join(", ", pairs.ToArray());
        }
    }
}

namespace DRAVEVIO.PCM.PCMInterfaces
{
    public interface IPCMKernel
    {
        object ProjectDataServer { get; }
        Navigator Navigator { get; }
        string ProductFamilyCode { get; }
        string ProductID { get; }
        bool DebugModeEnabled { get; }
        Version PCMFrameVersion { get; }
        object GetToolDescriptorInstance(string name);
        object GetServiceTool(string name);
        object GetObjectTypeDescriptorInstance(string name);
    }

    /// <summary>
    /// A kernel with an empty project: the three structures, and the host's tools and services.
    /// The host registers object types by name in ObjectTypes.
    /// </summary>
    public class PCMKernel : IPCMKernel
    {
        public readonly Dictionary<string, object> Tools = new Dictionary<string, object>();
        public readonly Dictionary<string, object> Services = new Dictionary<string, object>();
        public readonly Dictionary<string, object> ObjectTypes = new Dictionary<string, object>();

        public PCMKernel()
        {
            ProjectDataServer = new DRAVEVIO.PCM.Data.ProjectDataServer.ProjectDataServer(this);
            Navigator = new Navigator();
            PCMFrameVersion = new Version(2, 4);
            Navigator.Structures.Add(new NavigatorStructure(DataStructureType.WorkPlaceStructure, new NavigatorStructureObject(this, "Workplace", DataStructureObjectType.Workplace, null)));
            Navigator.Structures.Add(new NavigatorStructure(DataStructureType.EngineeringStructure, new NavigatorStructureObject(this, "Project", DataStructureObjectType.Project, null)));
            Navigator.Structures.Add(new NavigatorStructure(DataStructureType.ParameterStructure, new NavigatorStructureObject(this, "Parameters", DataStructureObjectType.Project, null)));
            Tools["UMS"] = new UserManagementTool();
            Tools["GDE"] = new GDETool();
            Tools["ACTMain"] = new ACTTool();
            Services["ConfigurationDataServer"] = new ConfigurationDataServer();
            Services["ParameterDataServer"] = new ParameterDataServer(this);
        }

        public object ProjectDataServer { get; private set; }

        public Navigator Navigator { get; private set; }

        public string ProductFamilyCode { get; set; }

        public string ProductID { get; set; }

        public bool DebugModeEnabled { get; set; }

        public Version PCMFrameVersion { get; set; }

        public object GetToolDescriptorInstance(string name)
        {
            return Tools[name];
        }

        public object GetServiceTool(string name)
        {
            return Services[name];
        }

        public object GetObjectTypeDescriptorInstance(string name)
        {
            return ObjectTypes[name];
        }
    }

    public class Navigator
    {
        public readonly List<NavigatorStructure> Structures = new List<NavigatorStructure>();

        public NavigatorStructure ActiveStructure { get; set; }

        public NavigatorStructure GetStructure(DataStructureType type)
        {
            return Structures.Find(delegate(NavigatorStructure s) { return s.StructureType == type; });
        }
    }

    public class NavigatorStructure
    {
        private readonly IPCMNavigatorStructureObject root;

        public NavigatorStructure(DataStructureType type, IPCMNavigatorStructureObject root)
        {
            StructureType = type;
            this.root = root;
        }

        public DataStructureType StructureType { get; private set; }

        public IPCMNavigatorStructureObject SelectedObject { get; set; }

        public IPCMNavigatorStructureObject GetRoot()
        {
            return root;
        }
    }

    public interface IPCMNavigatorStructureObject
    {
        IPCMKernel Kernel { get; }
        DataStructureObject Dso { get; }
        Guid GuidValue { get; }
        IPCMObjectType PCMObjectType { get; }
        IPCMNavigatorStructureObject GetParent();
        List<IPCMNavigatorStructureObject> GetChildren();
    }

    public class NavigatorStructureObject : IPCMNavigatorStructureObject
    {
        private readonly string name;
        private readonly NavigatorStructureObject parent;
        private readonly List<IPCMNavigatorStructureObject> children = new List<IPCMNavigatorStructureObject>();

        public NavigatorStructureObject(IPCMKernel kernel, string name, DataStructureObjectType type, IPCMObjectType objectType, params PropertySpec[] specs)
            : this(kernel, null, name, type, objectType, specs)
        {
        }

        internal NavigatorStructureObject(IPCMKernel kernel, NavigatorStructureObject parent, string name, DataStructureObjectType type, IPCMObjectType objectType, PropertySpec[] specs)
        {
            Kernel = kernel;
            this.parent = parent;
            this.name = name;
            PCMObjectType = objectType;
            GuidValue = Guid.NewGuid();
            Dso = new DataStructureObject(this, type, specs);
        }

        public IPCMKernel Kernel { get; private set; }

        public DataStructureObject Dso { get; private set; }

        public Guid GuidValue { get; private set; }

        public IPCMObjectType PCMObjectType { get; private set; }

        public IPCMNavigatorStructureObject GetParent()
        {
            return parent;
        }

        public List<IPCMNavigatorStructureObject> GetChildren()
        {
            return children;
        }

        /// <summary>
        /// Creates an object of the given object type here, with the properties that the type
        /// gives a new IED and the given IED name.
        /// </summary>
        public NavigatorStructureObject CreateObject(string iedName, IPCMObjectType objectType)
        {
            IPCMObjectType_v3 type = (IPCMObjectType_v3)objectType;
            return CreateChild(iedName, objectType.Type, objectType,
                new PropertySpec("IEDType", type.IEDType),
                new PropertySpec("RevisionTiger", type.RevisionTiger),
                new PropertySpec("OrderCode", type.OrderCode),
                new PropertySpec("ConPackRevision", type.ConPackRevision),
                new PropertySpec("SCLTechnicalKey", iedName));
        }

        /// <summary>
        /// Runs the object type's ObjectCreate hook before the new object is added (PRE) and after
        /// (POST).
        /// </summary>
        public NavigatorStructureObject CreateChild(string name, DataStructureObjectType type, IPCMObjectType objectType, params PropertySpec[] specs)
        {
            NavigatorStructureObject child = new NavigatorStructureObject(Kernel, this, name, type, objectType, specs);
            IPCMStructureHooks hooks = objectType as IPCMStructureHooks;
            if (hooks != null)
            {
                hooks.ObjectCreate(this, child, HookPhase.PRE);
            }
            children.Add(child);
            if (hooks != null)
            {
                hooks.ObjectCreate(this, child, HookPhase.POST);
            }
            return child;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
