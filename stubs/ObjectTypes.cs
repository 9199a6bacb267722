// Stand-in for the PCM host framework, not the host itself: the interfaces that an object type
// implements and the host calls, the verbs it hands to the host, and the base class and
// attributes of its properties. Each interface declares only what the RER620A object type
// implements and the host calls; the others are empty.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.PCMInterfaces;

namespace DRAVEVIO.PCM
{
    /// <summary>
    /// Describes an object's browsable properties to the host. No localisation.
    /// </summary>
    public class GlobalizedObject
    {
        public GlobalizedObject(ResourceManager resourceManager)
        {
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, new Attribute[] { BrowsableAttribute.Yes });
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GlobalizedPropertyAttribute : Attribute
    {
        public GlobalizedPropertyAttribute(string name)
        {
        }

        public string Table { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class LocalizableCategoryAttribute : Attribute
    {
        public LocalizableCategoryAttribute(string category)
        {
        }
    }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PCMPropertyAppendContentAttribute : Attribute
    {
        public PCMPropertyAppendContentAttribute(bool append)
        {
        }
    }
}

namespace DRAVEVIO.PCM.PCMInterfaces
{
    public interface IPCMObjectType
    {
        string Name { get; }
        string Caption { get; }
        string Description { get; }
        string Group { get; }
        Image Icon { get; }
        DataStructureObjectType Type { get; }
        string[] ObjectTools { get; }
        void Initialize(IPCMKernel kernel);
        PropertyDescriptorCollection GetProperties(IPCMNavigatorStructureObject nso);
        PCMVerbCollection GetVerbs(IPCMNavigatorStructureObject nso);
        string GetMemberObjectType(IPCMNavigatorStructureObject nso);
        DataStructureObjectType[] GetAcceptedParentsByType(DataStructureType dst);
        string[] GetAcceptedParentsByName(DataStructureType dst);
    }

    public interface IPCMObjectType_v2
    {
        object GetProperties(IPCMNavigatorStructureObject nso);
    }

    /// <summary>
    /// What the host reads off an object type for a new object.
    /// </summary>
    public interface IPCMObjectType_v3
    {
        string IEDType { get; }
        string RevisionTiger { get; }
        string OrderCode { get; }
        string ProductTypeCode { get; }
        string ConPackRevision { get; }
        string ConPackBuild { get; }
    }

    public interface IPCMStructureHooks
    {
        void ObjectCreate(IPCMNavigatorStructureObject parentNso, IPCMNavigatorStructureObject newNso, HookPhase phase);
        void PropertyChange(string tableName, string propertyName, object oldPropertyValue, object newPropertyValue, IPCMNavigatorStructureObject selectedNso);
    }

    public interface IPCMProjectHooks
    {
        void ProjectOpen(string serverName, string projectName, string projectGuidValue, HookPhase phase);
    }

    public interface IPCMLocalization { }

    public interface IPCMLocalization_v2 { }

    public interface IPCMLocalization_v3 { }

    public delegate void PCMVerbEventHandler(object sender, PCMVerbEventArgs e);

    public class PCMVerbEventArgs : EventArgs
    {
        public PCMVerbEventArgs(IPCMNavigatorStructureObject nso)
        {
            Nso = nso;
        }

        public IPCMNavigatorStructureObject Nso { get; private set; }
    }

    public class PCMVerb
    {
        public PCMVerb(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; private set; }

        public event PCMVerbEventHandler Click;

        public void PerformClick(IPCMNavigatorStructureObject nso)
        {
            if (Click != null)
            {
                Click(this, new PCMVerbEventArgs(nso));
            }
        }
    }

    public class PCMVerbCollection : List<PCMVerb> { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools
{
    public interface IPCMDocumentViewer
    {
        PCMDocumentVerbCollection GetDocumentVerbs(IPCMNavigatorStructureObject nso);
    }

    public class PCMDocumentVerb
    {
        public PCMDocumentVerb(string caption, string path)
        {
            Caption = caption;
            Path = path;
        }

        public string Caption { get; private set; }

        public string Path { get; private set; }
    }

    public class PCMDocumentVerbCollection : List<PCMDocumentVerb> { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools.CRW
{
    public interface ITransactionDispatcher { }

    public interface IPCMTransactionDispatcherBroker
    {
        ITransactionDispatcher GetTransactionDispatcher(IPCMNavigatorStructureObject nso);
    }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools.IEDUM
{
    public interface IIEDUMDispatcher { }

    public interface IIEDUMTypeDataBroker { }

    public interface IIEDUMDispatcherBroker
    {
        IIEDUMDispatcher GetIEDUMDispatcher();
        IIEDUMTypeDataBroker GetIEDUMTypeDataBroker();
    }
}

namespace DRAVEVIO.PCM.ObjectTypes
{
    public interface IPCMParameterForCommunicationBroker { }

    public interface IPCMLanguageMappingBroker { }

    public interface IPCMGetLanguageMappedParameterDataBroker { }

    public interface IPCMMenuForCommunicationBroker { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools.PST
{
    public interface IPCMParameterDispatcherBrokerWithIedNso { }

    public interface IPCMParameterDispatcherInterfaceVersionBroker { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools.MonitoringInterfaces
{
    public interface IPCMSignalMonitoringDispatcherBroker { }

    public interface IPCMEventListDispatcherBroker { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools.DRInterfaces
{
    public interface IPCMDRDispatcherBroker { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools.SMTInterfaces.SMTCapability
{
    public interface IPCMSMTCapabilityBroker { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Tools.GDEInterfaces.GDECapability
{
    public interface IPCMGDECapabilityBroker { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Connectivity
{
    public interface ISCLDispatcherBroker { }

    public interface ISCLTypeDataBroker { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Connectivity.CDS
{
    public interface IPCMCDSDispatcherBroker { }

    public interface IPCMCDSTypeDataBroker { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Connectivity.MemoryHandling
{
    public interface IPCMPaDSMemoryHandling { }

    public interface IPCMCDSMemoryHandling { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.Communication
{
    public interface IPCMCommunicationMode_v2 { }
}

namespace DRAVEVIO.PCM.PCMInterfaces.CMTInterfaces
{
    public interface ICMTBrokers { }
}

namespace DRAVEVIO.PCM.Tools.LCT
{
    public interface ILCTDispatcherBroker { }
}

namespace DRAVEVIO.PCM.Tools.ICMInterfaces
{
    public interface ICMBroker { }
}
