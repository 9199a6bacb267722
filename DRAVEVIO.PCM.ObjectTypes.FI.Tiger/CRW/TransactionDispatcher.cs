/*
 * Implements ITransactionDispatcher with an empty class that adds no members.
 */
namespace DRAVEVIO.PCM.ObjectTypes.FI.Tiger.CRW
{
    using DRAVEVIO.PCM.PCMInterfaces.Tools.CRW;

    public class TransactionDispatcher : ITransactionDispatcher
    {
    }
}
