// Stand-in for the fault record tool's window, not that tool: the tool reads the IED's fault
// records from the device, which can't be had here. TigerObject opens this plain, empty window
// for one object.
using System.Windows.Forms;

namespace DRAVEVIO.FI.FaultRecordTool
{
  /// <summary>
  /// The fault record tool's window; TigerObject opens it for one object.
  /// </summary>
  public class faultForm1 : Form
  {
  }
}
