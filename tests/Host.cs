/*
 * Builds a test project around the RER620A object type and captures everything written to
 * Console.Error as the host log. Answer and MessageText handle modal dialogs from a Windows Forms
 * timer, because the call that shows a dialog does not return until it closes. OtherObjectType
 * supplies a second object type around any given descriptor; its members return the descriptor's
 * name, fixed values or null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.Data.ProjectDataServer;
using DRAVEVIO.PCM.ObjectTypes.FI;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger;
using DRAVEVIO.PCM.PCMInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.UserManagement;
using Xunit;

/// <summary>
/// A project as the host builds it: the RER620A object type registered and initialised, the
/// project open, and one RER620A object, IED1, under a Bay, selected in the engineering structure.
/// The host log is captured.
/// </summary>
public sealed class Host : IDisposable
{
    public readonly PCMKernel Kernel = new PCMKernel();
    public readonly TigerObject Tiger = new TigerObject();
    public readonly NavigatorStructureObject Bay;
    public readonly NavigatorStructureObject Ied;
    public readonly StringWriter Log = new StringWriter();
    /// <summary>
    /// The previous error writer is kept so that Dispose can restore it; without this, later tests
    /// would keep writing into this host's log.
    /// </summary>
    private readonly TextWriter error = Console.Error;

    public Host(bool debug = false, string family = "PCM600", bool showWizards = false)
    {
        // Redirected before anything else, so messages from initialisation and from creating IED1,
        // such as a wizard start, land in the log.
        Console.SetError(Log);
        Kernel.DebugModeEnabled = debug;
        Kernel.ProductFamilyCode = family;
        // The type is registered and initialised before the project opens and IED1 is created, so
        // it is in place to react to both.
        Kernel.ObjectTypes["RER620A"] = Tiger;
        ((UserManagementTool)Kernel.Tools["UMS"]).ShowWizards = showWizards;
        ((IPCMObjectType)Tiger).Initialize(Kernel);
        // A new GUID gives every host a project of its own name.
        Pds.OpenProject("localhost", "Test", Guid.NewGuid().ToString());
        Bay = Root(DataStructureType.EngineeringStructure).CreateChild("Bay1", DataStructureObjectType.Bay, null);
        Ied = Bay.CreateObject("IED1", Tiger);
        // Verbs and object tools that look at the active structure's selection see IED1 from the
        // start.
        Select(DataStructureType.EngineeringStructure, Ied);
    }

    public ProjectDataServer Pds
    {
        get { return (ProjectDataServer)Kernel.ProjectDataServer; }
    }

    public NavigatorStructureObject Root(DataStructureType type)
    {
        return (NavigatorStructureObject)Kernel.Navigator.GetStructure(type).GetRoot();
    }

    public void Select(DataStructureType type, IPCMNavigatorStructureObject nso)
    {
        // SelectedObject is set on the active structure, so that structure must be made active
        // first.
        Kernel.Navigator.ActiveStructure = Kernel.Navigator.GetStructure(type);
        Kernel.Navigator.ActiveStructure.SelectedObject = nso;
    }

    public void Click(string caption)
    {
        ((IPCMObjectType)Tiger).GetVerbs(Ied).Find(v => v.Caption == caption).PerformClick(Ied);
    }

    public object Property(string name)
    {
        return Ied.Dso.GetPropertyValue(name);
    }

    public void Dispose()
    {
        // Disposing the object type is what closes a window the Fault Record Tool verb left open.
        Tiger.Dispose();
        Console.SetError(error);
    }

    /// <summary>
    /// Runs open, and answers the first modal dialog that it shows from inside the dialog's
    /// message loop.
    /// </summary>
    public static void Answer(Action open, Action<Form> answer)
    {
        // Stays false if open returns before a tick finds a modal form, so the final assertion
        // fails instead of passing silently.
        bool answered = false;
        using (Timer timer = new Timer { Interval = 20 })
        {
            // A Forms timer ticks on the UI thread, so it keeps firing inside the dialog's own
            // message loop and checks about every 20 ms.
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        // The timer is stopped before answering, so a later tick can't act on the
                        // same or another dialog.
                        timer.Stop();
                        answered = true;
                        answer(form);
                        break;
                    }
                }
            };
            timer.Start();
            // This blocks until the dialog is closed by the answer; the timer is disposed once it
            // returns.
            open();
        }
        Assert.True(answered);
    }

    /// <summary>
    /// The text of a message box that Mono's Windows Forms shows.
    /// </summary>
    public static string MessageText(Action open)
    {
        string text = null;
        Answer(open, box =>
        {
            // The message box keeps its text in a private field, read by reflection; closing the
            // box ends its modal loop so open can return.
            text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Close();
        });
        return text;
    }
}

/// <summary>
/// An object type of another product family, for the rules that skip or compare other types.
/// </summary>
public class OtherObjectType : IPCMObjectType, IPropertyDescriptorBroker
{
    /// <summary>
    /// Supplies IedTypeName, which serves as the Name, Caption, Description and Group.
    /// </summary>
    private readonly IPropertyDescriptor descriptor;

    public OtherObjectType(IPropertyDescriptor descriptor)
    {
        this.descriptor = descriptor;
    }

    public IPropertyDescriptor GetDescriptor() { return descriptor; }
    public string Name { get { return descriptor.IedTypeName; } }
    public string Caption { get { return Name; } }
    public string Description { get { return Name; } }
    public string Group { get { return Name; } }
    public Image Icon { get { return null; } }
    /// <summary>
    /// Reports MasterProtection like RER620A, so searches by structure type find objects of both.
    /// </summary>
    public DataStructureObjectType Type { get { return DataStructureObjectType.MasterProtection; } }
    public string[] ObjectTools { get { return null; } }
    public void Initialize(IPCMKernel kernel) { }
    public PropertyDescriptorCollection GetProperties(IPCMNavigatorStructureObject nso) { return null; }
    public PCMVerbCollection GetVerbs(IPCMNavigatorStructureObject nso) { return null; }
    public string GetMemberObjectType(IPCMNavigatorStructureObject nso) { return null; }
    public DataStructureObjectType[] GetAcceptedParentsByType(DataStructureType dst) { return null; }
    public string[] GetAcceptedParentsByName(DataStructureType dst) { return null; }
}
