// Replacement for the EF6 provider of MySQL Connector/NET (not served by the registry): hands
// connections and commands on to MySql.Data and turns EF's command trees into MySQL SQL text.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    /// <summary>
    /// Accepts only Int32, DateTime and String parameters, where Connector/NET maps many more
    /// types, and ignores the manifest token, so every server version gets the same three-type
    /// manifest rather than one built for that version.
    /// </summary>
    public sealed class MySqlProviderServices : DbProviderServices
    {
        public static readonly MySqlProviderServices Instance = new MySqlProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            MySqlCommand command = new MySqlCommand();
            foreach (var parameter in commandTree.Parameters)
            {
                PrimitiveType type = (PrimitiveType)parameter.Value.EdmType;
                command.Parameters.Add(new MySqlParameter(parameter.Key, null) { DbType = DbTypeOf(type.PrimitiveTypeKind) });
            }
            command.CommandText = new SqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            bool opened = connection.State != ConnectionState.Open;
            if (opened)
                connection.Open();
            try
            {
                Version version;
                string number = connection.ServerVersion.Split('-')[0];
                return Version.TryParse(number, out version) ? version.Major + "." + version.Minor : number;
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new MySqlProviderManifest();
        }

        private static DbType DbTypeOf(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.String: return DbType.String;
                default: throw new NotSupportedException("parameter type " + kind);
            }
        }
    }
}
