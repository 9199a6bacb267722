namespace DRAVEVIO.PCM.ObjectTypes.FI.Tiger.ConPackUtilities
{
    using System.Collections.Generic;
    using System.Globalization;
    using DRAVEVIO.PCM.Data.EnumTypes;
    using DRAVEVIO.PCM.PCMInterfaces;

    /// <summary>
    /// Reads the connectivity package data of an object through its object type's property
    /// descriptor.
    /// </summary>
    public static class ConPackUtilities
    {
        /// <summary>
        /// The order code version of the object's RevisionTiger. For example, an RER620A object at
        /// revision D1 gives "D1".
        /// </summary>
        public static string GetOrderCodeVersion(IPCMNavigatorStructureObject nso)
        {
            return GetDescriptor(nso).GetOrderCodeVersion(nso.Dso.GetPropertyValue("RevisionTiger"));
        }

        public static string GetStandard(IPCMNavigatorStructureObject nso)
        {
            return GetDescriptor(nso).IsAnsi() ? "ANSI" : "IEC";
        }

        /// <summary>
        /// The two-letter ISO name of the current UI culture in upper case, such as "EN".
        /// </summary>
        public static string GetLanguage(IPCMNavigatorStructureObject nso)
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant();
        }

        /// <summary>
        /// Every object below root, at any depth, of the given type.
        /// </summary>
        public static List<IPCMNavigatorStructureObject> GetChildNsos(IPCMNavigatorStructureObject root, DataStructureObjectType type)
        {
            List<IPCMNavigatorStructureObject> found = new List<IPCMNavigatorStructureObject>();
            foreach (IPCMNavigatorStructureObject child in root.GetChildren())
            {
                if (child.Dso.DataStructureObjectType == type)
                {
                    found.Add(child);
                }
                found.AddRange(GetChildNsos(child, type));
            }
            return found;
        }

        public static void SetCRWOngoing(IPCMNavigatorStructureObject nso, bool value)
        {
            nso.Dso.SetPropertyValue("CRW_Ongoing", value);
        }

        private static IPropertyDescriptor GetDescriptor(IPCMNavigatorStructureObject nso)
        {
            return ((IPropertyDescriptorBroker)nso.PCMObjectType).GetDescriptor();
        }
    }
}
