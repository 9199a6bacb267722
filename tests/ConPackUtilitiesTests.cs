/*
 * Checks the ConPackUtilities helpers against a Host project. The order-code version is read from
 * the object's RevisionTiger, the standard from its object type's descriptor, and the language
 * from the current UI culture. Child objects of one structure type are found by a recursive
 * search, and the CRW_Ongoing flag is written to an object's data.
 */
using System.Globalization;
using System.Linq;
using DRAVEVIO.PCM.Data;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger.ConPackUtilities;
using DRAVEVIO.PCM.PCMInterfaces;
using Xunit;

public class ConPackUtilitiesTests
{
    [Fact]
    public void OrderCodeVersionFollowsTheObjectsRevision()
    {
        using (Host host = new Host())
        {
            // IED1 starts at revision D1, which maps to order-code version D1; setting
            // RevisionTiger to DX changes the result to DX, so the value is read from the object
            // on each call.
            Assert.Equal("D1", ConPackUtilities.GetOrderCodeVersion(host.Ied));
            host.Ied.Dso.SetPropertyValue("RevisionTiger", "DX");
            Assert.Equal("DX", ConPackUtilities.GetOrderCodeVersion(host.Ied));
        }
    }

    [Fact]
    public void StandardComesFromTheObjectTypesDescriptor()
    {
        using (Host host = new Host())
        {
            // This object's type wraps the REF615 descriptor, whose IsAnsi is false, so it yields
            // IEC, while the RER620A IED1 yields ANSI.
            IPCMNavigatorStructureObject iec = host.Bay.CreateChild("REF", DataStructureObjectType.MasterProtection, new OtherObjectType(new PropertyDescriptorsREF615()));

            Assert.Equal("ANSI", ConPackUtilities.GetStandard(host.Ied));
            Assert.Equal("IEC", ConPackUtilities.GetStandard(iec));
        }
    }

    [Fact]
    public void LanguageIsTheUICulturesTwoLetterName()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("fi-FI");
            // The object passed is null, so the result comes from the culture alone: fi-FI gives
            // its two-letter name in upper case, FI.
            Assert.Equal("FI", ConPackUtilities.GetLanguage(null));
        }
        finally
        {
            // CurrentUICulture is shared by the thread, so it is put back even when the assertion
            // fails; otherwise later tests would run under fi-FI.
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void ChildNsosAreFoundAtAnyDepth()
    {
        using (Host host = new Host())
        {
            NavigatorStructureObject root = host.Root(DataStructureType.EngineeringStructure);
            NavigatorStructureObject bay2 = root.CreateChild("Bay2", DataStructureObjectType.Bay, null);
            NavigatorStructureObject inner = bay2.CreateChild("Bay3", DataStructureObjectType.Bay, null);
            inner.CreateChild("Bay4", DataStructureObjectType.Bay, null);

            // Bay1 is the Host's own bay. The order Bay1, Bay2, Bay3, Bay4 means each parent comes
            // before its children, searched to any depth, while IED1 under Bay1 is the only
            // MasterProtection found.
            Assert.Equal(new[] { "Bay1", "Bay2", "Bay3", "Bay4" }, ConPackUtilities.GetChildNsos(root, DataStructureObjectType.Bay).Select(n => n.ToString()));
            Assert.Equal(new[] { host.Ied }, ConPackUtilities.GetChildNsos(root, DataStructureObjectType.MasterProtection));
        }
    }

    [Fact]
    public void SetsTheCRWOngoingFlag()
    {
        using (Host host = new Host())
        {
            NavigatorStructureObject nso = host.Bay.CreateChild("P", DataStructureObjectType.ParameterNso, host.Tiger, new PropertySpec("CRW_Ongoing", false));
            ConPackUtilities.SetCRWOngoing(nso, true);
            Assert.Equal(true, nso.Dso.GetPropertyValue("CRW_Ongoing"));
        }
    }
}
