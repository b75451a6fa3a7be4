// Replacement for the EF6 provider of MySQL Connector/NET (not served by the registry): the provider
// manifest, read from ProviderManifest.xml, and the mapping between EDM and MySQL store types.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace MySql.Data.EntityFramework
{
    /// <summary>
    /// Maps only int, text and datetime store types to and from EDM Int32, String and DateTime and
    /// throws for any other, unlike the Connector/NET manifest with its many MySQL types;
    /// GetDbInformation throws instead of returning schema readers.
    /// </summary>
    internal sealed class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public MySqlProviderManifest()
            : base(XmlReader.Create(typeof(MySqlProviderManifest).Assembly.GetManifestResourceStream("ProviderManifest.xml")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            switch (storeType.EdmType.Name)
            {
                case "int":
                    return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.Int32));
                case "text":
                    return TypeUsage.CreateStringTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.String), true, false);
                case "datetime":
                    Facet precision;
                    byte? value = storeType.Facets.TryGetValue("Precision", false, out precision) && precision.Value != null ? (byte?)precision.Value : null;
                    return TypeUsage.CreateDateTimeTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.DateTime), value);
                default:
                    throw new NotSupportedException("MySQL store type " + storeType.EdmType.Name);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            PrimitiveType primitive = edmType.EdmType as PrimitiveType;
            switch (primitive == null ? (PrimitiveTypeKind?)null : primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["int"]);
                case PrimitiveTypeKind.String:
                    return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["text"], true, false);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(StoreTypeNameToStorePrimitiveType["datetime"], null);
                default:
                    throw new NotSupportedException("EDM type " + edmType.EdmType.Name + " has no MySQL store type here");
            }
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new NotSupportedException(informationType);
        }
    }
}
