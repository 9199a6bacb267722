using DRAVEVIO.PCM.PCMInterfaces;

namespace DRAVEVIO.FI.ObjectTypes
{
  /// <summary>
  /// The object that TigerObject hands to the host for an object's properties.
  /// </summary>
  public class PropertyHandler
  {
    private IPCMKernel kernel = null;

    public PropertyHandler(IPCMKernel kernel)
    {
      this.kernel = kernel;
    }

    public string RevisionTiger { get; set; }

    public string IEDType { get; set; }
  }
}
