/*
 * Describes a fixed set of device variants, each as a class that maps its own Revision enum to an
 * IED version, a connectivity package version and an order code version, and that also exposes
 * defaults, a product type string and a limit on IEC 101/104 instances. Each descriptor's
 * constructor fills a private dictionary with one revision-information object per supported
 * revision, then takes the highest-valued members of its Revision and Type enums as defaults.
 * Every lookup by revision goes through a private parser that turns any object into the class's
 * own Revision member by its text, then reads that member's dictionary entry. Whether a class
 * builds its entries with the IEC or the ANSI revision class decides whether its order code
 * versions carry an "X" prefix.
 */
using System;

namespace DRAVEVIO.PCM.ObjectTypes.FI.Tiger
{ 
    /// <summary>
    /// Marker attribute that carries no data and is placed once on each descriptor class below;
    /// AllowMultiple = false makes a second use on the same class a compile error.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    class PropertyDescriptorAttribute : Attribute
    {
        public PropertyDescriptorAttribute()
        {
        }
    }

    /// <summary>
    /// Holds the three version facts for one revision and leaves only the order code format to
    /// subclasses. The fields are set only in the constructor and no member writes them again, so
    /// an instance never changes after it is built.
    /// </summary>
    abstract class ProductRevisonInformation<T>
    {
        private T _revision;
        private string _iedVersion;
        private string _connPackVersion;

        /// <summary>
        /// Both subclasses build this from Revision.ToString(), so for an enum T it is the member
        /// name, with or without a prefix.
        /// </summary>
        public abstract string OrderCodeVersion { get; }

        /// <summary>
        /// Stores the arguments as given with no checks, so null version strings are kept and later
        /// returned unchanged.
        /// </summary>
        public ProductRevisonInformation(T revision, string iedVersion, string connPackVersion)
        {
            _revision = revision;
            _iedVersion = iedVersion;
            _connPackVersion = connPackVersion;
        }

        public T Revision
        {
            get { return _revision; }
        }

        public string IedVersion
        {
            get { return _iedVersion; }
        }

        public string ConnPackVersion
        {
            get { return _connPackVersion; }
        }
    }

    /// <summary>
    /// Order code version is "X" followed by the revision name: revision B gives "XB".
    /// </summary>
    class IecProductRevisonInformation<T> : ProductRevisonInformation<T>
    {
        public IecProductRevisonInformation(T revision, string iedVersion, string connPackVersion)
            : base(revision, iedVersion, connPackVersion)
        {
        }

        public override string OrderCodeVersion
        {
            // Concatenation calls ToString on the revision, so the enum member's name is used, not
            // its number: Revision.A with value 1 gives "XA", not "X1".
            get { return "X" + Revision.ToString(); }
        }
    }

    /// <summary>
    /// Order code version is the bare revision name, for example "C" for revision C or "D1" for
    /// RER620A's D1.
    /// </summary>
    class AnsiProductRevisonInformation<T> : ProductRevisonInformation<T>
    {
        public AnsiProductRevisonInformation(T revision, string iedVersion, string connPackVersion)
            : base(revision, iedVersion, connPackVersion)
        {
        }

        public override string OrderCodeVersion
        {
            // No prefix is added, so the result is exactly the enum member's name.
            get { return Revision.ToString(); }
        }
    }

    /// <summary>
    /// Descriptor with four revisions A to D, all built with the IEC revision class, so order code
    /// versions run from "XA" to "XD"; D, with value 4, becomes the default revision.
    /// </summary>
    [PropertyDescriptor]
    public class PropertyDescriptorsREF615 : IPropertyDescriptor
    {
        /// <summary>
        /// Values run from 1 to 4 with no gaps, so name order and numeric order agree and D is both
        /// the last declared and the highest-valued member that GetDefaultValue picks.
        /// </summary>
        public enum Revision
        {
            A = 1,
            B,
            C,
            D
        }

        public enum Type
        {
            REF615 = 1
        }

        /// <summary>
        /// False here pairs with the IEC revision entries built in the constructor; across every
        /// descriptor in this file, ANSI true goes with ANSI entries and false with IEC entries.
        /// </summary>
        public const bool ANSI = false;

        private const string _productName = "REF 615";
		private const string _defaultOrderCode = "HBFBAAACNBA1ACN1XC";
        public const int IEC101_104_MAX_INSTANCES = 4;

        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly string _iedName;

        /// <summary>
        /// The field initializer runs before the constructor body, so the dictionary already exists
        /// when the constructor fills it. Indexer assignment replaces an entry under a repeated key
        /// instead of throwing, as Add would.
        /// </summary>
        private System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions =
            new System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>>();

        public PropertyDescriptorsREF615()
        {
            // Every defined member of Revision gets an entry here, so any defined revision passed
            // to the lookup methods finds one.
            _revisions[Revision.A] = new IecProductRevisonInformation<Revision>(Revision.A, "1.0", "1.1");
            _revisions[Revision.B] = new IecProductRevisonInformation<Revision>(Revision.B, "1.1", "1.2");
            _revisions[Revision.C] = new IecProductRevisonInformation<Revision>(Revision.C, "2.0", "2.0");
            _revisions[Revision.D] = new IecProductRevisonInformation<Revision>(Revision.D, "3.0", "3.0");

            // GetDefaultValue returns the highest-valued member, here revision D, whose package
            // version "3.0" becomes CurrentVersion. _iedName has to be set after _defaultType
            // because it is that member's name, "REF615".
            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        /// <summary>
        /// Enum.GetValues returns members sorted by underlying value, so the last element is the
        /// highest-valued member even when declaration order differs. An enum with no members would
        /// give index -1 and throw.
        /// </summary>
        private T GetDefaultValue<T>()
        {
            var vals = Enum.GetValues(typeof(T));
            return ((T)vals.GetValue(vals.Length - 1));
        }

        /// <summary>
        /// System.Type is spelled out because inside this class the simple name Type means the
        /// nested enum; the method returns the reflection type of that enum.
        /// </summary>
        public System.Type GetTypeEnum()
        {
            return typeof(Type);
        }

        public System.Type GetRevisionEnum()
        {
            return typeof(Revision);
        }

        /// <summary>
        /// Returns the enum member boxed as object; its ToString gives the member name, so the
        /// value can be passed straight back to GetIedVersion and the other lookups.
        /// </summary>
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

        public string IedTypeName
        {
            get { return _iedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        // revision used in IED templates, this is the AF version in ExE, however in AM it will be connectivity package version
        public string CurrentVersion
        {
            // Reads the dictionary with the default revision as key, so the highest Revision
            // member must always have an entry or this throws KeyNotFoundException. Here D gives
            // "3.0".
            get { return _revisions[_defaultRevision].ConnPackVersion; }
        }

        // this is the critical version used to start a project
        public string GetDataVersion(string version)
        {
            // Maps some later package versions back to the one their data stays compatible with:
            // "1.3" and "1.4" become "1.2", revision B's package version, and "2.1" and "2.5"
            // become "2.0", revision C's. Any other value, null included, comes back unchanged,
            // because string.Compare never returns 0 for null against these literals.
            var res = version;

            // if the data was exported with '1.3' or '1.4' connpack, it is still compatible with 'AF-03' version
            if (string.Compare(res, "1.3") == 0 || string.Compare(res, "1.4") == 0)
                res = "1.2";

            // if the data was exported with '2.1' or '2.5' connpack, it is still compatible with 'AF-05' version
            if (string.Compare(res, "2.1") == 0 || string.Compare(res, "2.5") == 0) 
                res = "2.0";

            return res;
        }

        public string GetIedVersion(object revision)
        {
            // GetIedRevision first turns the argument into this class's Revision, then the
            // matching entry supplies the value. Revision C or the string "C" gives "2.0";
            // revision A gives "1.0" here while GetConnPackVersion gives "1.1".
            return _revisions[GetIedRevision(revision)].IedVersion;
        }

        public string GetConnPackVersion(object revision)
        {
            return _revisions[GetIedRevision(revision)].ConnPackVersion;
        }

        public string GetOrderCodeVersion(object revision)
        {
            // Every entry in this class is IEC, so revision B gives "XB".
            return _revisions[GetIedRevision(revision)].OrderCodeVersion;
        }

        public string[] ProductTypes
        {
            get 
            {
                // Builds a new single-element array on every read; with CurrentVersion "3.0" the
                // element is "REF 615_3.0".
                return new string[]
                {
                    _productName + "_" + CurrentVersion
                };
            }
        }

        public int Iec101_104InstanceCount
        {
            get { return IEC101_104_MAX_INSTANCES; }
        }


        private Revision GetIedRevision(object revision)
        {
            // Parses the argument's ToString text as a case-sensitive name of this Revision enum,
            // so a member of another descriptor's Revision with the same name, such as "C", maps
            // across. A numeric string like "2" also parses, even to an undefined number, which
            // then makes the dictionary lookup throw. A null argument throws on ToString, and an
            // unknown name throws ArgumentException.
            return (Revision)Enum.Parse(typeof (Revision), revision.ToString());
        }
    }

    /// <summary>
    /// Descriptor with three revisions A to C built with the ANSI revision class, so order code
    /// versions are the plain names "A", "B" and "C", and C is the default revision.
    /// </summary>
    [PropertyDescriptor]
    public class PropertyDescriptorsREF615A : IPropertyDescriptor
    {
        public enum Revision
        {
            A = 1,
            B,
            C
        }

        /// <summary>
        /// Has two members, so GetDefaultValue picks REF615A, with value 2, as the default type.
        /// </summary>
        public enum Type
        {
            REF615 = 1,
            REF615A = 2
        }

        public const bool ANSI = true;

        /// <summary>
        /// IedTypeName returns this constant rather than _iedName; both hold "REF615A" with the
        /// Type enum as it stands, and they differ only if that enum changes.
        /// </summary>
        private const string IedName = "REF615A";
        private const string _productName = "REF 615";
        private const string _defaultOrderCode = "HAFAAAAANAE1BAN1XC";
        public const int IEC101_104_MAX_INSTANCES = 4;

        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly string _iedName;

        private System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions =
            new System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>>();

        public PropertyDescriptorsREF615A()
        {
            // Revision A's IED version "1.0.1" has three parts, unlike "1.0" in the IEC
            // descriptor, while the package versions for A to C match that class.
            _revisions[Revision.A] = new AnsiProductRevisonInformation<Revision>(Revision.A, "1.0.1", "1.1");
            _revisions[Revision.B] = new AnsiProductRevisonInformation<Revision>(Revision.B, "1.1", "1.2");
            _revisions[Revision.C] = new AnsiProductRevisonInformation<Revision>(Revision.C, "2.0", "2.0");

            // The default revision C makes CurrentVersion "2.0" and ProductTypes "REF 615_2.0";
            // the default type REF615A gives _iedName "REF615A".
            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        private T GetDefaultValue<T>()
        {
            var vals = Enum.GetValues(typeof(T));
            return ((T)vals.GetValue(vals.Length - 1));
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

        public string IedTypeName
        {
            get { return IedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        // revision used in IED templates, this is the AF version in ExE, however in AM it will be connectivity package version
        public string CurrentVersion
        {
            get { return _revisions[_defaultRevision].ConnPackVersion; }
        }

        // this is the critical version used to start a project
        public string GetDataVersion(string version)
        {
            // Returns the version as given; this class maps no package versions.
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
            // Entries here are ANSI, so revision B gives "B" with no prefix.
            return _revisions[GetIedRevision(revision)].OrderCodeVersion;
        }

        public string[] ProductTypes
        {
            get
            {
                // Shares the product name with the IEC descriptor but uses its own CurrentVersion,
                // giving "REF 615_2.0".
                return new string[]
                {
                    _productName + "_" + CurrentVersion
                };
            }
        }

        public int Iec101_104InstanceCount
        {
            get { return IEC101_104_MAX_INSTANCES; }
        }


        private Revision GetIedRevision(object revision)
        {
            // Only A, B and C parse here, so "D", which the IEC descriptor accepts, throws
            // ArgumentException.
            return (Revision)Enum.Parse(typeof(Revision), revision.ToString());
        }
    }

    /// <summary>
    /// Descriptor with two ANSI revisions, DX and D1, whose IED versions ("1.0", "1.1") and package
    /// versions ("3.0", "3.1") are numbered differently. D1, with value 2, is the default.
    /// </summary>
    [PropertyDescriptor]
    public class PropertyDescriptorsRER620A : IPropertyDescriptor
    {
        /// <summary>
        /// Member names are longer than one letter and are used as they stand, so the order code
        /// versions are "DX" and "D1".
        /// </summary>
        public enum Revision
        {
            DX = 1,
            D1
        }

        public enum Type
        {
            RER620 = 1,
            RER620A = 2
        }

        public const bool ANSI = true;

        private const string _productName = "RER 620";
        private const string _defaultOrderCode = "NARAAAAANAE1B1N11D";
        /// <summary>
        /// Set to 2 here, while the other descriptors in this file use 4.
        /// </summary>
        public const int IEC101_104_MAX_INSTANCES = 2;

        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly string _iedName;

        private System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions =
            new System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>>();

        public PropertyDescriptorsRER620A()
        {
            _revisions[Revision.DX] = new AnsiProductRevisonInformation<Revision>(Revision.DX, "1.0", "3.0");
            _revisions[Revision.D1] = new AnsiProductRevisonInformation<Revision>(Revision.D1, "1.1", "3.1");

            // The default D1 makes CurrentVersion "3.1"; the default type RER620A gives _iedName
            // "RER620A".
            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        private T GetDefaultValue<T>()
        {
            var vals = Enum.GetValues(typeof(T));
            return ((T)vals.GetValue(vals.Length - 1));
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

        public string IedTypeName
        {
            get { return _iedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        // revision used in IED templates, this is the AF version in ExE, however in AM it will be connectivity package version
        public string CurrentVersion
        {
            get { return _revisions[_defaultRevision].ConnPackVersion; }
        }

        // this is the critical version used to start a project
        public string GetDataVersion(string version)
        {
            // Maps "3.1", D1's package version, to "3.0", DX's; the == operator compares
            // ordinally, and null or any other value is returned unchanged.
            return (version == "3.1") ? "3.0" : version;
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
            // ANSI entries give the bare name, so DX gives "DX" and D1 gives "D1".
            return _revisions[GetIedRevision(revision)].OrderCodeVersion;
        }

        public string[] ProductTypes
        {
            get
            {
                // Applies the same "3.1" to "3.0" mapping inline, so the element equals the
                // product name joined with GetDataVersion(CurrentVersion): "RER 620_3.0", not "RER
                // 620_3.1".
                return new string[]
                {
                    _productName + "_" + (CurrentVersion == "3.1" ? "3.0" : CurrentVersion)
                };
            }
        }

        public int Iec101_104InstanceCount
        {
            get { return IEC101_104_MAX_INSTANCES; }
        }


        private Revision GetIedRevision(object revision)
        {
            // The name match is case-sensitive, so "dx" throws ArgumentException while "DX"
            // parses.
            return (Revision)Enum.Parse(typeof(Revision), revision.ToString());
        }
    }

    /// <summary>
    /// Descriptor with IEC revisions C and D only, giving order code versions "XC" and "XD"; D,
    /// with value 2, is the default.
    /// </summary>
    [PropertyDescriptor]
    public class PropertyDescriptorsREM615 : IPropertyDescriptor
    {
        /// <summary>
        /// C has value 1, so a numeric string "1" parses to C and "2" to D; there is no A or B.
        /// </summary>
        public enum Revision
        {
            C = 1,
            D
        }

        public enum Type
        {
            REM615 = 1
        }

        public const bool ANSI = false;

        private const string _productName = "REM 615";
		private const string _defaultOrderCode = "HBMABABAABA1BBN1XC";
        public const int IEC101_104_MAX_INSTANCES = 4;

        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly string _iedName;

        private System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions =
            new System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>>();

        public PropertyDescriptorsREM615()
        {
            _revisions[Revision.C] = new IecProductRevisonInformation<Revision>(Revision.C, "2.0", "2.0");
            _revisions[Revision.D] = new IecProductRevisonInformation<Revision>(Revision.D, "3.0", "3.0");

            // The default D makes CurrentVersion "3.0" and _iedName "REM615".
            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        private T GetDefaultValue<T>()
        {
            var vals = Enum.GetValues(typeof(T));
            return ((T)vals.GetValue(vals.Length - 1));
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

        public string IedTypeName
        {
            get { return _iedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        // revision used in IED templates, this is the AF version in ExE, however in AM it will be connectivity package version
        public string CurrentVersion
        {
            get { return _revisions[_defaultRevision].ConnPackVersion; }
        }

        // this is the critical version used to start a project
        public string GetDataVersion(string version)
        {
            // Returns the version unchanged; no package versions are mapped here.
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
            // IEC entries give "XC" for C and "XD" for D.
            return _revisions[GetIedRevision(revision)].OrderCodeVersion;
        }

        public string[] ProductTypes
        {
            get
            {
                // With CurrentVersion "3.0" the single element is "REM 615_3.0".
                return new string[]
                {
                    _productName + "_" + CurrentVersion
                };
            }
        }

        public int Iec101_104InstanceCount
        {
            get { return IEC101_104_MAX_INSTANCES; }
        }


        private Revision GetIedRevision(object revision)
        {
            // "A" and "B" throw ArgumentException here even though some other descriptors accept
            // them.
            return (Revision)Enum.Parse(typeof(Revision), revision.ToString());
        }
    }

    /// <summary>
    /// Descriptor with a single ANSI revision C, so every default and every defined lookup resolves
    /// to C: order code version "C", IED and package versions "2.0".
    /// </summary>
    [PropertyDescriptor]
    public class PropertyDescriptorsREM615A : IPropertyDescriptor
    {
        /// <summary>
        /// With one member, Enum.GetValues has length 1 and GetDefaultValue reads index 0, which is
        /// C.
        /// </summary>
        public enum Revision
        {
            C = 1
        }

        public enum Type
        {
            REM615 = 1,
            REM615A = 2
        }

        public const bool ANSI = true;

        private const string _productName = "REM 615";
		private const string _defaultOrderCode = "HAMAAAAANAE1BNN1XC";
        public const int IEC101_104_MAX_INSTANCES = 4;

        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly string _iedName;

        private System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions =
            new System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>>();

        public PropertyDescriptorsREM615A()
        {
            // The only entry, so CurrentVersion is "2.0" and GetConnPackVersion succeeds only for
            // C.
            _revisions[Revision.C] = new AnsiProductRevisonInformation<Revision>(Revision.C, "2.0", "2.0");

            // The default type is REM615A, with value 2, so _iedName is "REM615A".
            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        private T GetDefaultValue<T>()
        {
            var vals = Enum.GetValues(typeof(T));
            return ((T)vals.GetValue(vals.Length - 1));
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

        public string IedTypeName
        {
            get { return _iedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        // revision used in IED templates, this is the AF version in ExE, however in AM it will be connectivity package version
        public string CurrentVersion
        {
            get { return _revisions[_defaultRevision].ConnPackVersion; }
        }

        // this is the critical version used to start a project
        public string GetDataVersion(string version)
        {
            // Returns the version unchanged.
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
            // Only revision C exists, so the result is always "C" when the lookup succeeds.
            return _revisions[GetIedRevision(revision)].OrderCodeVersion;
        }

        public string[] ProductTypes
        {
            get
            {
                // The single element is "REM 615_2.0".
                return new string[]
                {
                    _productName + "_" + CurrentVersion
                };
            }
        }

        public int Iec101_104InstanceCount
        {
            get { return IEC101_104_MAX_INSTANCES; }
        }

        private Revision GetIedRevision(object revision)
        {
            // Any name other than "C" throws ArgumentException, and any numeric string other than
            // "1" passes parsing but throws on the dictionary lookup.
            return (Revision)Enum.Parse(typeof(Revision), revision.ToString());
        }
    }

    /// <summary>
    /// Descriptor with IEC revisions A, C and D and no B; D, with value 3, is the default revision.
    /// </summary>
    [PropertyDescriptor]
    public class PropertyDescriptorsRED615 : IPropertyDescriptor
    {
        /// <summary>
        /// Values are A = 1, C = 2 and D = 3, so numbers no longer follow letter position: "2"
        /// parses to C.
        /// </summary>
        public enum Revision
        {
            A = 1,
            C,
            D
        }

        public enum Type
        {
            RED615 = 1
        }

        public const bool ANSI = false;

        private const string _productName = "RED 615";
		private const string _defaultOrderCode = "HBDAACADNGA1ANN1XD";
        public const int IEC101_104_MAX_INSTANCES = 4;

        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly string _iedName;

        private System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions =
            new System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>>();

        public PropertyDescriptorsRED615()
        {
            // These entries are built with the IEC revision class, so their OrderCodeVersion has
            // "X" before the name. For example, D gives "XD".
            _revisions[Revision.A] = new IecProductRevisonInformation<Revision>(Revision.A, "1.0", "1.0");
            _revisions[Revision.C] = new IecProductRevisonInformation<Revision>(Revision.C, "2.0", "2.0");
            _revisions[Revision.D] = new IecProductRevisonInformation<Revision>(Revision.D, "3.0", "3.0");

            // The default D makes CurrentVersion "3.0" and _iedName "RED615".
            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        private T GetDefaultValue<T>()
        {
            var vals = Enum.GetValues(typeof(T));
            return ((T)vals.GetValue(vals.Length - 1));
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

        public string IedTypeName
        {
            get { return _iedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        // revision used in IED templates, this is the AF version in ExE, however in AM it will be connectivity package version
        public string CurrentVersion
        {
            get { return _revisions[_defaultRevision].ConnPackVersion; }
        }

        // this is the critical version used to start a project
        public string GetDataVersion(string version)
        {
            // Maps "1.1" to "1.0", revision A's package version, and "2.5" to "2.0", revision C's;
            // unlike the REF615 descriptor, "1.3", "1.4" and "2.1" come back unchanged.
            var res = version;

            // if the data was exported with '1.1' connpack, it is still compatible with 'AF-10' version
            if (string.Compare(res, "1.1") == 0)
                res = "1.0";

            // if the data was exported with '2.5' connpack, it is still compatible with 'AF-10' version
            if (string.Compare(res, "2.5") == 0) 
                res = "2.0";

            return res;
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
            // Revision A gives "XA" and D gives "XD".
            return _revisions[GetIedRevision(revision)].OrderCodeVersion;
        }

        public string[] ProductTypes
        {
            get
            {
                // With CurrentVersion "3.0" the element is "RED 615_3.0".
                return new string[]
                {
                    _productName + "_" + CurrentVersion
                };
            }
        }

        public int Iec101_104InstanceCount
        {
            get { return IEC101_104_MAX_INSTANCES; }
        }


        private Revision GetIedRevision(object revision)
        {
            // "B" throws ArgumentException here because B is not a member, even though "2" parses
            // to C.
            return (Revision)Enum.Parse(typeof(Revision), revision.ToString());
        }
    }

    /// <summary>
    /// Descriptor with IEC revisions C and D, where C = 1 and D = 2; D is the default revision.
    /// </summary>
    [PropertyDescriptor]
    public class PropertyDescriptorsRET615 : IPropertyDescriptor
    {
        public enum Revision
        {
            C = 1,
            D
        }

        public enum Type
        {
            RET615 = 1
        }

        public const bool ANSI = false;

        private const string _productName = "RET 615";
		private const string _defaultOrderCode = "HBTABABAABA1BBN1XC";
        public const int IEC101_104_MAX_INSTANCES = 4;

        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly string _iedName;

        private System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions =
            new System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>>();

        public PropertyDescriptorsRET615()
        {
            // The IEC revision class here gives order code versions "XC" and "XD".
            _revisions[Revision.C] = new IecProductRevisonInformation<Revision>(Revision.C, "2.0", "2.0");
            _revisions[Revision.D] = new IecProductRevisonInformation<Revision>(Revision.D, "3.0", "3.0");

            // The default D makes CurrentVersion "3.0" and _iedName "RET615".
            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        private T GetDefaultValue<T>()
        {
            var vals = Enum.GetValues(typeof(T));
            return ((T)vals.GetValue(vals.Length - 1));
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

        public string IedTypeName
        {
            get { return _iedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        // revision used in IED templates, this is the AF version in ExE, however in AM it will be connectivity package version
        public string CurrentVersion
        {
            get { return _revisions[_defaultRevision].ConnPackVersion; }
        }

        // this is the critical version used to start a project
        public string GetDataVersion(string version)
        {
            // Returns the version unchanged.
            return version;
        }

        public string GetIedVersion(object revision)
        {
            return _revisions[GetIedRevision(revision)].IedVersion;
        }

        public string GetConnPackVersion(object revision)
        {
            // Both entries use the same string for IED and package versions, so this matches
            // GetIedVersion for C and D.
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
                // The single element is "RET 615_3.0".
                return new string[]
                {
                    _productName + "_" + CurrentVersion
                };
            }
        }

        public int Iec101_104InstanceCount
        {
            get { return IEC101_104_MAX_INSTANCES; }
        }


        private Revision GetIedRevision(object revision)
        {
            // Only "C", "D", or numeric strings, parse; other letters throw ArgumentException.
            return (Revision)Enum.Parse(typeof(Revision), revision.ToString());
        }
    }

    /// <summary>
    /// Descriptor with a single ANSI revision C, so the order code version is "C" and both version
    /// strings are "2.0".
    /// </summary>
    [PropertyDescriptor]
    public class PropertyDescriptorsRET615A : IPropertyDescriptor
    {
        public enum Revision
        {
            C = 1
        }

        public enum Type
        {
            RET615 = 1,
            RET615A = 2
        }

        public const bool ANSI = true;

        private const string _productName = "RET 615";
		private const string _defaultOrderCode = "HATAAAAANAE1BNN1XC";
        public const int IEC101_104_MAX_INSTANCES = 4;

        private readonly Revision _defaultRevision;
        private readonly Type _defaultType;
        private readonly string _iedName;

        private System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>> _revisions =
            new System.Collections.Generic.Dictionary<Revision, ProductRevisonInformation<Revision>>();

        public PropertyDescriptorsRET615A()
        {
            _revisions[Revision.C] = new AnsiProductRevisonInformation<Revision>(Revision.C, "2.0", "2.0");

            // The default revision C gives CurrentVersion "2.0"; the default type RET615A, with
            // value 2, gives _iedName "RET615A".
            _defaultRevision = GetDefaultValue<Revision>();
            _defaultType = GetDefaultValue<Type>();
            _iedName = _defaultType.ToString();
        }

        private T GetDefaultValue<T>()
        {
            var vals = Enum.GetValues(typeof(T));
            return ((T)vals.GetValue(vals.Length - 1));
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

        public string IedTypeName
        {
            get { return _iedName; }
        }

        public string DefaultOrderCode
        {
            get { return _defaultOrderCode; }
        }

        // revision used in IED templates, this is the AF version in ExE, however in AM it will be connectivity package version
        public string CurrentVersion
        {
            get { return _revisions[_defaultRevision].ConnPackVersion; }
        }

        // this is the critical version used to start a project
        public string GetDataVersion(string version)
        {
            // Returns the version unchanged.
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
            // Only revision C exists, so a successful lookup returns "C".
            return _revisions[GetIedRevision(revision)].OrderCodeVersion;
        }

        public string[] ProductTypes
        {
            get
            {
                // The single element is "RET 615_2.0".
                return new string[]
                {
                    _productName + "_" + CurrentVersion
                };
            }
        }

        public int Iec101_104InstanceCount
        {
            get { return IEC101_104_MAX_INSTANCES; }
        }


        private Revision GetIedRevision(object revision)
        {
            // System.Enum is the same type as Enum under the using System directive, so this
            // parses exactly as in the other descriptors.
            return (Revision)System.Enum.Parse(typeof(Revision), revision.ToString());
        }
    }
}
