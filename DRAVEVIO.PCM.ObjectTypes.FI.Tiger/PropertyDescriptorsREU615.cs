/*
 * Describes the single REU 615 product to callers through IPropertyDescriptor. The constructor
 * registers one revision entry and picks default type and revision from the enums; each
 * per-revision version lookup turns the caller's revision object into a Revision by its string
 * form, then reads the matching dictionary entry. CurrentVersion and ProductTypes both come from
 * the default revision's entry.
 */
namespace DRAVEVIO.PCM.ObjectTypes.FI.Tiger
{
    using System;
    using System.Collections.Generic;

    [PropertyDescriptor]
    public class PropertyDescriptorsREU615 : IPropertyDescriptor
    {
        #region defaults and constants

        public const bool ANSI = true;
        private const string _productName = "REU 615";
        private const string _defaultOrderCode = "HBUBCCAHNBA1BBN1XD";
        public const int IEC101_104_MAX_INSTANCES = 4;

        #region type and revision enums

        public enum Revision
        {
            D = 1,
        }

        /// <summary>
        /// Inside this class the name Type means this enum, so members returning a reflection type
        /// must spell out System.Type.
        /// </summary>
        public enum Type
        {
            REU615 = 1,
        }
        
        #endregion

        #endregion
        #region fields

        readonly Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions = new Dictionary<Revision, ProductRevisonInformation<Revision>>();
        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly String _iedName;

        #endregion

        public PropertyDescriptorsREU615()
        {
            // Only revision D is registered, so lookups for any other Revision value throw
            // KeyNotFoundException.
            _revisions[Revision.D] = new AnsiProductRevisonInformation<Revision>(Revision.D, "3.0", "3.0");

            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        /// <summary>
        /// Enum.GetValues returns values sorted by underlying value, so this yields the member with
        /// the highest value; with one member each, that is D and REU615.
        /// </summary>
        private T GetDefaultValue<T>()
        {
            Array a = Enum.GetValues(typeof(T));
            return (T)a.GetValue(a.Length - 1);
        }
        public System.Type GetTypeEnum()
        {
            return typeof(Type);
        }

        public System.Type GetRevisionEnum()
        {
            return typeof(Revision);
        }

        public object GetDefaultType()
        {
            return _defaultType;
        }
        public object GetDefaultRevision()
        {
            return _defaultRevision;
        }

        public bool IsAnsi()
        {
            return ANSI;
        }

        #region IProductDescriptor members

        public string IedTypeName
        {
            get { return _iedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        public string CurrentVersion
        {
            get
            {
                return _revisions[_defaultRevision].ConnPackVersion;
            }
        }

        /// <summary>
        /// Returns the input unchanged.
        /// </summary>
        public string GetDataVersion(string version)
        {
           return version;
        }

        public string GetIedVersion(object revision)
        {
            return _revisions[GetIedRevision(revision)].IedVersion;
        }

        public string GetConnPackVersion(object revision)
        {
            return _revisions[GetIedRevision(revision)].ConnPackVersion;
        }

        public string GetOrderCodeVersion(object revision)
        {
            return _revisions[GetIedRevision(revision)].OrderCodeVersion;
        }

        public string[] ProductTypes
        {
            get
            {
                // Builds a new one-element array on every read, joining the product name and
                // current version with an underscore.
                return new string[] { string.Format("{0}_{1}", _productName, CurrentVersion) };
            }
        }

        public int Iec101_104InstanceCount
        {
            get
            {
                return IEC101_104_MAX_INSTANCES;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Enum.Parse accepts a name or a number, so "D" and 1 both give Revision.D; "5" parses to
        /// an undefined value that then fails the dictionary lookup, an unknown name throws
        /// ArgumentException, and null throws on ToString.
        /// </summary>
        private Revision GetIedRevision(object revision)
        {
            return (Revision)Enum.Parse(typeof(Revision), revision.ToString());
        }

        #endregion
    }
}
