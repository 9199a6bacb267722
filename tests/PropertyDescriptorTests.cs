/*
 * Checks the product descriptors: defaults, versions, product types, standard and instance count
 * for each family, then the mapping of versions to data versions. RER620A's split between current
 * and conn pack version, the order-code version forms and the exceptions for revisions a
 * descriptor lacks are checked too. Each descriptor is built by reflection or directly, with no
 * project.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger;
using Xunit;

public class PropertyDescriptorTests
{
    // The path that every product descriptor shares: defaults from the last enum members, and the
    // versions of the default revision.
    [Theory]
    [InlineData(typeof(PropertyDescriptorsREF615), "REF615", "D", "3.0", "3.0", "XD", "REF 615_3.0", false, 4)]
    [InlineData(typeof(PropertyDescriptorsREF615A), "REF615A", "C", "2.0", "2.0", "C", "REF 615_2.0", true, 4)]
    [InlineData(typeof(PropertyDescriptorsRER620A), "RER620A", "D1", "1.1", "3.1", "D1", "RER 620_3.0", true, 2)]
    [InlineData(typeof(PropertyDescriptorsREM615), "REM615", "D", "3.0", "3.0", "XD", "REM 615_3.0", false, 4)]
    [InlineData(typeof(PropertyDescriptorsREM615A), "REM615A", "C", "2.0", "2.0", "C", "REM 615_2.0", true, 4)]
    [InlineData(typeof(PropertyDescriptorsRED615), "RED615", "D", "3.0", "3.0", "XD", "RED 615_3.0", false, 4)]
    [InlineData(typeof(PropertyDescriptorsRET615), "RET615", "D", "3.0", "3.0", "XD", "RET 615_3.0", false, 4)]
    [InlineData(typeof(PropertyDescriptorsRET615A), "RET615A", "C", "2.0", "2.0", "C", "RET 615_2.0", true, 4)]
    [InlineData(typeof(PropertyDescriptorsREU615), "REU615", "D", "3.0", "3.0", "D", "REU 615_3.0", true, 4)]
    public void DescribesEachProductFamily(Type type, string iedTypeName, string revision, string iedVersion, string connPackVersion, string orderCodeVersion, string productType, bool ansi, int instances)
    {
        // Activator needs a public parameterless constructor on each descriptor type.
        IPropertyDescriptor descriptor = (IPropertyDescriptor)Activator.CreateInstance(type);

        Assert.Equal(iedTypeName, descriptor.IedTypeName);
        // The default type enum member has the same name as IedTypeName, for example REF615.
        Assert.Equal(iedTypeName, descriptor.GetDefaultType().ToString());
        Assert.IsType(descriptor.GetTypeEnum(), descriptor.GetDefaultType());
        Assert.IsType(descriptor.GetRevisionEnum(), descriptor.GetDefaultRevision());
        Assert.Equal(revision, descriptor.GetDefaultRevision().ToString());
        // For RER620A the default revision D1 gives IED version 1.1, conn pack version 3.1 and
        // order-code version D1. Its product type still reads RER 620_3.0.
        Assert.Equal(iedVersion, descriptor.GetIedVersion(descriptor.GetDefaultRevision()));
        // The revision is passed here as its name string, while the default revision above is the
        // enum value itself.
        Assert.Equal(connPackVersion, descriptor.GetConnPackVersion(revision));
        Assert.Equal(connPackVersion, descriptor.CurrentVersion);
        // Families whose IsAnsi is false give the revision with an X before it, such as XD; the
        // ANSI ones give it unchanged.
        Assert.Equal(orderCodeVersion, descriptor.GetOrderCodeVersion(revision));
        Assert.Equal(new[] { productType }, descriptor.ProductTypes);
        Assert.Equal(ansi, descriptor.IsAnsi());
        // RER620A expects 2 IEC 101/104 instances; every other family listed expects 4.
        Assert.Equal(instances, descriptor.Iec101_104InstanceCount);
        Assert.False(string.IsNullOrEmpty(descriptor.DefaultOrderCode));
    }

    [Theory]
    [InlineData(typeof(PropertyDescriptorsREF615), "1.3", "1.2")]
    [InlineData(typeof(PropertyDescriptorsREF615), "1.4", "1.2")]
    [InlineData(typeof(PropertyDescriptorsREF615), "2.5", "2.0")]
    [InlineData(typeof(PropertyDescriptorsREF615), "3.0", "3.0")]
    [InlineData(typeof(PropertyDescriptorsRED615), "1.1", "1.0")]
    [InlineData(typeof(PropertyDescriptorsRED615), "2.5", "2.0")]
    [InlineData(typeof(PropertyDescriptorsRED615), "2.1", "2.1")]
    [InlineData(typeof(PropertyDescriptorsRER620A), "3.1", "3.0")]
    [InlineData(typeof(PropertyDescriptorsRER620A), null, null)]
    [InlineData(typeof(PropertyDescriptorsREU615), "1.3", "1.3")]
    public void RemapsOnlyTheCompatibleDataVersions(Type type, string version, string dataVersion)
    {
        // REF615 maps 1.3 and 1.4 to 1.2 and 2.5 to 2.0, and RED615 maps 2.5 to 2.0 but keeps 2.1.
        // REU615 keeps 1.3, and a null version stays null.
        Assert.Equal(dataVersion, ((IPropertyDescriptor)Activator.CreateInstance(type)).GetDataVersion(version));
    }

    [Fact]
    public void RER620AProductTypeKeepsThe30DataVersion()
    {
        PropertyDescriptorsRER620A descriptor = new PropertyDescriptorsRER620A();

        Assert.Equal("3.1", descriptor.CurrentVersion);
        Assert.Equal(new[] { "RER 620_3.0" }, descriptor.ProductTypes);
        // Revision DX maps to conn pack 3.0 while CurrentVersion is 3.1.
        Assert.Equal("3.0", descriptor.GetConnPackVersion(PropertyDescriptorsRER620A.Revision.DX));
    }

    [Fact]
    public void IecOrderCodeVersionsPutXBeforeTheRevision()
    {
        // REF615 is not ANSI and gets XC; REF615A is ANSI and gets plain C.
        Assert.Equal("XC", new PropertyDescriptorsREF615().GetOrderCodeVersion(PropertyDescriptorsREF615.Revision.C));
        Assert.Equal("C", new PropertyDescriptorsREF615A().GetOrderCodeVersion(PropertyDescriptorsREF615A.Revision.C));
        // A numeric string names a revision by its value: 1 is REF615's A.
        Assert.Equal("XA", new PropertyDescriptorsREF615().GetOrderCodeVersion("1"));
    }

    [Fact]
    public void RefusesRevisionsItDoesNotDefine()
    {
        IPropertyDescriptor descriptor = new PropertyDescriptorsRER620A();

        // Each failing lookup throws differently: an unknown name such as D2 gives
        // ArgumentException, a number with no revision such as 9 gives KeyNotFoundException, and
        // null gives NullReferenceException.
        Assert.Throws<ArgumentException>(() => descriptor.GetIedVersion("D2"));
        Assert.Throws<KeyNotFoundException>(() => descriptor.GetConnPackVersion("9"));
        Assert.Throws<NullReferenceException>(() => descriptor.GetOrderCodeVersion(null));
    }
}
