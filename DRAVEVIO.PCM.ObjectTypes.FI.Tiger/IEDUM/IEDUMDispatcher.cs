/*
 * Two empty classes implementing IIEDUMDispatcher and IIEDUMTypeDataBroker, adding no members.
 */
namespace DRAVEVIO.PCM.ObjectTypes.FI.Tiger.IEDUM
{
    using DRAVEVIO.PCM.PCMInterfaces.Tools.IEDUM;

    public class IEDUMDispatcher : IIEDUMDispatcher
    {
    }

    public class IEDUMTypeDataBroker : IIEDUMTypeDataBroker
    {
    }
}
