namespace DRAVEVIO.PCM.ObjectTypes.FI.Tiger
{
    using System;

    /// <summary>
    /// Implementations return an IPropertyDescriptor so that callers can work with every product
    /// through one interface.
    /// </summary>
    public interface IPropertyDescriptorBroker
    {
        /// <summary>
        /// In order to support legacy types we cannot used a completely generic interface we need
        /// to have a go between that provides us with the correct interface for the type of property descriptor 
        /// being used.
        /// </summary>
        /// <returns></returns>
        IPropertyDescriptor GetDescriptor();
    }

    /// <summary>
    /// Describes one product family. The object parameters of the version methods take values of
    /// the enum returned by GetRevisionEnum.
    /// </summary>
    public interface IPropertyDescriptor
    {
        #region generic enumeration
        /// <summary>
        /// Returns the Enum that specifies what types of IED this object controls.
        /// </summary>
        /// <returns></returns>
        Type GetTypeEnum();

        /// <summary>
        /// Returns the Enum that specifies what revisions of IED this object controls.
        /// </summary>
        /// <returns></returns>
        Type GetRevisionEnum();

        /// <summary>
        /// Get the default type as specified by the object.
        /// </summary>
        /// <returns></returns>
        object GetDefaultType();

        /// <summary>
        /// Get the default revision as specified by the object.
        /// </summary>
        /// <returns></returns>
        object GetDefaultRevision();

        /// <summary>
        /// Returns true if it is ANSI, returns false if its IEC
        /// </summary>
        /// <returns></returns>
        bool IsAnsi();
        #endregion
        #region PCM software version lock on types and revisions
        #region IED type settings
        /// <summary>
        /// The person readable type of the specified IED.
        /// </summary>
        string IedTypeName { get; }

        /// <summary>
        /// The default order code as specified by this object.
        /// </summary>
        string DefaultOrderCode { get; }
        #endregion
        #region Version Locks
        /// <summary>
        /// Get the latest version of the set of properties for this product and revision
        /// </summary>
        string CurrentVersion { get; }
        /// <summary>
        /// Get the version of the properties numbering system for the specified product revision.
        /// </summary>
        /// <param name="version">.</param>
        /// <returns></returns>
        string GetDataVersion(string version);
        /// <summary>
        /// Get the IED version for the specified product revision.
        /// </summary>
        /// <param name="iedRevision">.</param>
        /// <returns></returns>
        string GetIedVersion(object iedRevision);

        /// <summary>
        /// Get the version of the connect pack that works with the specified IED revision.
        /// </summary>
        /// <param name="iedRevision"></param>
        /// <returns></returns>
        string GetConnPackVersion(object iedRevision);
        /// <summary>
        /// Get the version of the order code for the specified product revision.
        /// </summary>
        /// <param name="iedRevision">.</param>
        /// <returns></returns>
        string GetOrderCodeVersion(object iedRevision);
        #endregion
        #region product type strings
        /// <summary>
        /// An array of the supported product-type strings that this property descriptor deals with.
        /// </summary>
        string[] ProductTypes { get; }

        /// <summary>
        /// The maximum number of IEC101/104 instances supported by this product.
        /// </summary>
        int Iec101_104InstanceCount { get; }
        #endregion
        #endregion
    }
}
