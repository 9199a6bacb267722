using System;
using DRAVEVIO.PCM.PCMInterfaces;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger;

namespace DRAVEVIO.PCM.ObjectTypes.FI
{
	/// <summary>
	/// Class for handling metadata for RER620A.
	/// </summary>
	public class PropertyDescriptors : PropertyDescriptorsRER620A
	{
        public const string Name = "RER620A";
	    public const string IedType = "RER620";

        static string buildTest = null;

		/// <summary>
		/// The shared instance is built during static initialization, before the static constructor
		/// body runs, so the base constructor cannot see buildTest set yet. Both static properties
		/// delegate to this one instance.
		/// </summary>
		static PropertyDescriptors _desc = new PropertyDescriptors();
		static PropertyDescriptors()
		{
            // Reading this forces Dyn_TigerObject's static initialization when this class is first
            // used.
            buildTest = Dyn_TigerObject.RER620AName;
		}

		#region Construction
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public PropertyDescriptors() : base()
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Provides access to the default type descriptor instance.
		/// </summary>
		public static PropertyDescriptorsRER620A.Type DefaultType
		{
			// The cast throws InvalidCastException if the base returns a type descriptor of
			// another class.
			get { return (PropertyDescriptorsRER620A.Type) _desc.GetDefaultType(); }
		}
        #endregion

		/// <summary>
		/// Provides access to the default revision descriptor instance.
		/// </summary>
		public static PropertyDescriptorsRER620A.Revision DefaultRevision
		{
			get { return (PropertyDescriptorsRER620A.Revision)_desc.GetDefaultRevision(); }
		}
	}
}
