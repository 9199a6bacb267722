// Example host: plays the PCM host program's part. It builds a project with the host stand-in
// (stubs/), loads the RER620A object type into it, creates one RER620A object and drives the
// object type through the host's interfaces.
//
// Arguments: --debug, --family NAME and --frame MAJOR.MINOR set the kernel; then, in order, each
// Name=Value changes that property of the object, and any other argument clicks the verb with
// that caption.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DRAVEVIO.FI.ObjectTypes;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.Data.ProjectDataServer;
using DRAVEVIO.PCM.ObjectTypes.FI;
using DRAVEVIO.PCM.PCMInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Data.ParameterDataServer;
using DRAVEVIO.PCM.PCMInterfaces.Tools;
using DRAVEVIO.PCM.PCMInterfaces.UserManagement;

namespace ExampleHost
{
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for the forms that Application.Run shows
        /// at the end of Main.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            PCMKernel kernel = new PCMKernel();
            // Set before the arguments are read, so a later --family replaces this default.
            kernel.ProductFamilyCode = "PCM600";
            List<string> actions = new List<string>();
            // The --family and --frame options take the following argument by advancing i, so
            // their values never become actions.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--debug")
                    kernel.DebugModeEnabled = true;
                else if (args[i] == "--family")
                    kernel.ProductFamilyCode = args[++i];
                else if (args[i] == "--frame")
                    kernel.PCMFrameVersion = new Version(args[++i]);
                else
                    actions.Add(args[i]);
            }

            // The project: a Bay in the engineering structure, and the object type registered.
            NavigatorStructure engineering = kernel.Navigator.GetStructure(DataStructureType.EngineeringStructure);
            // The bay has no object type, so CreateChild runs no ObjectCreate hooks for it.
            NavigatorStructureObject bay = ((NavigatorStructureObject)engineering.GetRoot()).CreateChild("Bay1", DataStructureObjectType.Bay, null);
            TigerObject tiger = new TigerObject();
            IPCMObjectType objectType = tiger;
            // Registered before OpenProject, which calls ProjectOpen only on the object types in
            // kernel.ObjectTypes.
            kernel.ObjectTypes[objectType.Name] = tiger;
            ((UserManagementTool)kernel.GetToolDescriptorInstance("UMS")).ShowWizards = true;

            // The type gets the kernel before the project opens and before any object of the type
            // exists.
            objectType.Initialize(kernel);
            ProjectDataServer pds = (ProjectDataServer)kernel.ProjectDataServer;
            // Raises OpenProjectPostEvent, then calls ProjectOpen with HookPhase.Posthook on each
            // registered type that has project hooks.
            pds.OpenProject("localhost", "Example", Guid.NewGuid().ToString());

            // CreateObject casts tiger to IPCMObjectType_v3, takes the new object's starting
            // properties from it, and runs ObjectCreate before and after adding the object.
            NavigatorStructureObject ied = bay.CreateObject("IED1", tiger);
            ((IPCMParameterDataServer)kernel.GetServiceTool("ParameterDataServer")).AddTypeData(ied);
            kernel.Navigator.ActiveStructure = engineering;
            engineering.SelectedObject = ied;

            Console.WriteLine("Object type: " + objectType.Name + " (" + objectType.Caption + "), " + objectType.Description + ", group " + objectType.Group);
            Console.WriteLine("Type: " + objectType.Type + ", member type " + objectType.GetMemberObjectType(ied) + ", icon " + objectType.Icon.Size);
            Console.WriteLine("Descriptor: " + tiger.GetDescriptor().IedTypeName + ", default " + PropertyDescriptors.DefaultType + " " + PropertyDescriptors.DefaultRevision);
            foreach (DataStructureType structure in new DataStructureType[] { DataStructureType.WorkPlaceStructure, DataStructureType.EngineeringStructure })
                Console.WriteLine("Accepted parents in " + structure + ": " + string.Join(", ", objectType.GetAcceptedParentsByType(structure)) + "; by name " + string.Join(", ", objectType.GetAcceptedParentsByName(structure)));
            Console.WriteLine("Object tools: " + string.Join(", ", objectType.ObjectTools));
            // Each descriptor's value is read from tiger itself, not from ied's data structure
            // object.
            foreach (PropertyDescriptor property in objectType.GetProperties(ied))
                Console.WriteLine("Property of the type: " + property.Name + " = " + property.GetValue(tiger));
            // The cast picks the IPCMObjectType_v2 overload, which returns an object rather than
            // descriptors; the cast to PropertyHandler throws if it is anything else.
            PropertyHandler handler = (PropertyHandler)((IPCMObjectType_v2)tiger).GetProperties(ied);
            Console.WriteLine("Property handler: IEDType " + handler.IEDType + ", RevisionTiger " + handler.RevisionTiger);
            Console.WriteLine("Transaction dispatcher: " + tiger.GetTransactionDispatcher(ied) + ", IEDUM: " + tiger.GetIEDUMDispatcher() + ", " + tiger.GetIEDUMTypeDataBroker());
            // Fetched once, so every action below looks up verbs only in this list.
            PCMVerbCollection verbs = objectType.GetVerbs(ied);
            foreach (PCMVerb verb in verbs)
                Console.WriteLine("Verb: " + verb.Caption);
            PCMDocumentVerbCollection documents = tiger.GetDocumentVerbs(ied);
            Console.WriteLine("Document verbs: " + documents.Count);
            foreach (PCMDocumentVerb document in documents)
                Console.WriteLine("Document: " + document.Caption + " -> " + document.Path);
            Console.WriteLine("Properties: " + ied.Dso);

            foreach (string action in actions)
            {
                try
                {
                    // Splits at the first '=', so "A=b=c" sets A to "b=c"; an argument with no
                    // '=', or one starting with '=', is taken as a verb caption.
                    int equals = action.IndexOf('=');
                    if (equals > 0)
                    {
                        // Values are always strings; an unknown name becomes a new entry, and a
                        // hook that throws leaves the old value.
                        ied.Dso.SetPropertyValue(action.Substring(0, equals), action.Substring(equals + 1));
                        continue;
                    }
                    // Exact, case-sensitive caption match; the first matching verb is used.
                    PCMVerb verb = verbs.Find(delegate(PCMVerb v) { return v.Caption == action; });
                    if (verb == null)
                        Console.WriteLine("No verb " + action);
                    else
                        verb.PerformClick(ied);
                }
                catch (Exception e)
                {
                    // Catching here lets a refused change or a failing verb move on to the next
                    // action instead of ending the run.
                    Console.WriteLine("Refused " + action + ": " + e.Message);
                }
            }
            Console.WriteLine("Properties: " + ied.Dso);

            // Application.Run shows the form and returns once it closes, so this loops until no
            // form is open.
            while (Application.OpenForms.Count > 0)
                Application.Run(Application.OpenForms[0]);
            pds.CloseProject();
            tiger.Dispose();
        }
    }
}
