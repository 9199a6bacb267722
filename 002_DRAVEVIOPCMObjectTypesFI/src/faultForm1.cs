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
