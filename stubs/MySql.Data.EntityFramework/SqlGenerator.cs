// Replacement for the EF6 provider of MySQL Connector/NET (not served by the registry): writes the
// MySQL SQL text of a query, insert, update or delete command tree. Names are quoted with
// backticks; every constant becomes a MySqlParameter of the command.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    /// <summary>
    /// Writes SQL only for query trees made of scans, filters, projections, limits, distinct and
    /// group-by, plus single-table insert, update and delete; a sort, skip, join, apply, union or
    /// any other node throws NotSupportedException, whereas Connector/NET's generator writes SQL
    /// for all of these.
    /// </summary>
    internal sealed class SqlGenerator
    {
        private readonly MySqlCommand command;
        private readonly Dictionary<string, Sym> scope = new Dictionary<string, Sym>();
        private int aliases;

        public SqlGenerator(MySqlCommand command)
        {
            this.command = command;
        }

        /// <summary>How a value is written in SQL: a column or expression, or a row of such values.</summary>
        private class Sym
        {
            private readonly string sql;
            private readonly string alias;
            private readonly Dictionary<string, Sym> fields;

            public Sym(string sql) { this.sql = sql; }
            private Sym(string alias, Dictionary<string, Sym> fields) { this.alias = alias; this.fields = fields; }

            /// <summary>The columns of a table or derived table; a null alias leaves them unqualified.</summary>
            public static Sym Table(string alias) { return new Sym(alias, null); }
            public static Sym Row(Dictionary<string, Sym> fields) { return new Sym(null, fields); }

            public string Sql
            {
                get { return sql ?? throw new NotSupportedException("a row used as a single value"); }
            }

            public Sym Member(string name)
            {
                if (fields != null)
                    return fields[name];
                return new Sym(alias == null ? Quote(name) : Quote(alias) + "." + Quote(name));
            }
        }

        /// <summary>One SELECT statement under construction; Row says how its current row is read.</summary>
        private class Select
        {
            public string From, Where, GroupBy, Limit;
            public bool Distinct, Grouped;
            public Sym Row;
            public TypeUsage Type;
        }

        public string Generate(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree query)
            {
                Select select = Relational(query.Query);
                return Text(select, Columns(select.Row, select.Type, true));
            }
            if (tree is DbInsertCommandTree insert)
                return Insert(insert);
            if (tree is DbUpdateCommandTree update)
            {
                string table = Target(update.Target);
                string set = string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property) + " = " + Sql(c.Value)));
                string where = Sql(update.Predicate);
                return "UPDATE " + table + " SET " + set + " WHERE " + where + Returning(update.Returning, table, where);
            }
            if (tree is DbDeleteCommandTree delete)
                return "DELETE FROM " + Target(delete.Target) + " WHERE " + Sql(delete.Predicate);
            throw new NotSupportedException(tree.GetType().Name);
        }

        private string Insert(DbInsertCommandTree insert)
        {
            string table = Target(insert.Target);
            var set = insert.SetClauses.Cast<DbSetClause>().ToDictionary(c => ((DbPropertyExpression)c.Property).Property.Name, c => Sql(c.Value));
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", set.Keys.Select(Quote)) + ") VALUES (" + string.Join(", ", set.Values) + ")";
            // The inserted row is found by its keys: those that were set, and the generated one.
            var keys = ((EntityType)insert.Target.VariableType.EdmType).KeyMembers;
            string where = string.Join(" AND ", keys.Select(k => Quote(k.Name) + " = " + (set.ContainsKey(k.Name) ? set[k.Name] : "LAST_INSERT_ID()")));
            return sql + Returning(insert.Returning, table, where);
        }

        private string Returning(DbExpression returning, string table, string where)
        {
            if (returning == null)
                return "";
            var columns = Columns(Expr(returning), returning.ResultType, true);
            return "; SELECT " + string.Join(", ", columns.Select(c => c.Value + " AS " + Quote(c.Key))) + " FROM " + table + " WHERE row_count() > 0 AND " + where;
        }

        private string Target(DbExpressionBinding target)
        {
            scope[target.VariableName] = Sym.Table(null);
            return Quote(TableName(((DbScanExpression)target.Expression).Target));
        }

        private static string TableName(EntitySetBase set)
        {
            return ((EntitySet)set).Table ?? set.Name;
        }

        private static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        private string NewAlias()
        {
            return "t" + aliases++;
        }

        private string Parameter(object value)
        {
            string name = "@gp" + command.Parameters.Count;
            command.Parameters.AddWithValue(name, value);
            return name;
        }

        private static TypeUsage ElementType(TypeUsage collection)
        {
            return ((CollectionType)collection.EdmType).TypeUsage;
        }

        // ---- relational expressions ----

        private Select Relational(DbExpression e)
        {
            Select select = RelationalNode(e);
            select.Type = ElementType(e.ResultType);
            return select;
        }

        private Select RelationalNode(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    {
                        string alias = NewAlias();
                        return new Select { From = Quote(TableName(((DbScanExpression)e).Target)) + " AS " + Quote(alias), Row = Sym.Table(alias) };
                    }
                case DbExpressionKind.Filter:
                    {
                        var filter = (DbFilterExpression)e;
                        Select s = Input(filter.Input, x => x.Limit != null || x.Grouped || x.Distinct);
                        string predicate = Sql(filter.Predicate);
                        s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND (" + predicate + ")";
                        return s;
                    }
                case DbExpressionKind.Project:
                    {
                        var project = (DbProjectExpression)e;
                        Select s = Input(project.Input, x => x.Distinct);
                        s.Row = Expr(project.Projection);
                        return s;
                    }
                case DbExpressionKind.Limit:
                    {
                        var limit = (DbLimitExpression)e;
                        Select s = Relational(limit.Argument);
                        if (s.Limit != null)
                            s = Wrap(s);
                        s.Limit = Sql(limit.Limit);
                        return s;
                    }
                case DbExpressionKind.Distinct:
                    {
                        Select s = Relational(((DbDistinctExpression)e).Argument);
                        if (s.Limit != null)
                            s = Wrap(s);
                        s.Distinct = true;
                        return s;
                    }
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e);
            }
            throw new NotSupportedException("query node " + e.ExpressionKind);
        }

        /// <summary>The statement of a binding's input, wrapped as a derived table where a new clause could not join it.</summary>
        private Select Input(DbExpressionBinding binding, Func<Select, bool> needsWrap)
        {
            return Input(binding.Expression, binding.VariableName, needsWrap);
        }

        private Select Input(DbExpression input, string variable, Func<Select, bool> needsWrap)
        {
            Select s = Relational(input);
            if (needsWrap(s))
                s = Wrap(s);
            scope[variable] = s.Row;
            return s;
        }

        private Select GroupBy(DbGroupByExpression group)
        {
            Select s = Input(group.Input.Expression, group.Input.VariableName, x => x.Limit != null || x.Grouped || x.Distinct);
            scope[group.Input.GroupVariableName] = s.Row;
            var properties = ((RowType)ElementType(group.ResultType).EdmType).Properties;
            var fields = new Dictionary<string, Sym>();
            var keys = group.Keys.Select(Sql).ToList();
            for (int i = 0; i < keys.Count; i++)
                fields[properties[i].Name] = new Sym(keys[i]);
            for (int i = 0; i < group.Aggregates.Count; i++)
                fields[properties[keys.Count + i].Name] = new Sym(Aggregate(group.Aggregates[i]));
            s.GroupBy = string.Join(", ", keys);
            s.Grouped = true;
            s.Row = Sym.Row(fields);
            return s;
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var function = aggregate as DbFunctionAggregate;
            if (function == null || function.Function.NamespaceName != "Edm")
                throw new NotSupportedException("aggregate " + aggregate.GetType().Name);
            string name;
            switch (function.Function.Name)
            {
                case "Count":
                case "BigCount": name = "COUNT"; break;
                case "Max": name = "MAX"; break;
                case "Sum": name = "SUM"; break;
                // Only Count, BigCount, Max and Sum are written here; Min, Avg and every other
                // aggregate throw, while Connector/NET translates Min and Avg as well.
                default: throw new NotSupportedException("aggregate " + function.Function.Name);
            }
            return name + "(" + (function.Distinct ? "DISTINCT " : "") + Sql(function.Arguments[0]) + ")";
        }

        /// <summary>Turns a statement into a derived table whose columns carry its current row.</summary>
        private Select Wrap(Select s)
        {
            string alias = NewAlias();
            var columns = Columns(s.Row, s.Type, false);
            return new Select { From = "(" + Text(s, columns) + ") AS " + Quote(alias), Row = Rebuild(s.Type, alias, columns.Keys.GetEnumerator()), Type = s.Type };
        }

        /// <summary>The leaf values of a row in order, named C1, C2, ... or, at the top, by their own names where those are unique.</summary>
        private static Dictionary<string, string> Columns(Sym row, TypeUsage type, bool ownNames)
        {
            var columns = new Dictionary<string, string>();
            Flatten(row, type, null, columns, ownNames);
            return columns;
        }

        private static void Flatten(Sym sym, TypeUsage type, string name, Dictionary<string, string> columns, bool ownNames)
        {
            var structural = type.EdmType as StructuralType;
            if (structural == null)
            {
                string column = ownNames && name != null && !columns.ContainsKey(name) ? name : "C" + (columns.Count + 1);
                columns.Add(column, sym.Sql);
                return;
            }
            foreach (EdmMember member in structural.Members.Where(m => !(m is NavigationProperty)))
                Flatten(sym.Member(member.Name), member.TypeUsage, member.Name, columns, ownNames);
        }

        private static Sym Rebuild(TypeUsage type, string alias, IEnumerator<string> columns)
        {
            var structural = type.EdmType as StructuralType;
            if (structural == null)
            {
                columns.MoveNext();
                return new Sym(Quote(alias) + "." + Quote(columns.Current));
            }
            var fields = new Dictionary<string, Sym>();
            foreach (EdmMember member in structural.Members.Where(m => !(m is NavigationProperty)))
                fields[member.Name] = Rebuild(member.TypeUsage, alias, columns);
            return Sym.Row(fields);
        }

        private static string Text(Select s, Dictionary<string, string> columns)
        {
            string sql = "SELECT " + (s.Distinct ? "DISTINCT " : "") + string.Join(", ", columns.Select(c => c.Value + " AS " + Quote(c.Key))) + " FROM " + s.From;
            if (s.Where != null)
                sql += " WHERE " + s.Where;
            if (s.Grouped && s.GroupBy != "")
                sql += " GROUP BY " + s.GroupBy;
            if (s.Limit != null)
                sql += " LIMIT " + s.Limit;
            return sql;
        }

        // ---- scalar expressions ----

        private string Sql(DbExpression e)
        {
            return Expr(e).Sql;
        }

        private string Binary(DbBinaryExpression e, string op)
        {
            return "(" + Sql(e.Left) + " " + op + " " + Sql(e.Right) + ")";
        }

        private Sym Expr(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                    return scope[((DbVariableReferenceExpression)e).VariableName];
                case DbExpressionKind.Property:
                    {
                        var property = (DbPropertyExpression)e;
                        return Expr(property.Instance).Member(property.Property.Name);
                    }
                case DbExpressionKind.Constant:
                    return new Sym(Parameter(((DbConstantExpression)e).Value));
                case DbExpressionKind.Null:
                    return new Sym("NULL");
                case DbExpressionKind.ParameterReference:
                    return new Sym("@" + ((DbParameterReferenceExpression)e).ParameterName);
                case DbExpressionKind.Equals: return new Sym(Binary((DbBinaryExpression)e, "="));
                case DbExpressionKind.NotEquals: return new Sym(Binary((DbBinaryExpression)e, "<>"));
                case DbExpressionKind.GreaterThan: return new Sym(Binary((DbBinaryExpression)e, ">"));
                case DbExpressionKind.GreaterThanOrEquals: return new Sym(Binary((DbBinaryExpression)e, ">="));
                case DbExpressionKind.LessThan: return new Sym(Binary((DbBinaryExpression)e, "<"));
                case DbExpressionKind.LessThanOrEquals: return new Sym(Binary((DbBinaryExpression)e, "<="));
                case DbExpressionKind.And: return new Sym(Binary((DbBinaryExpression)e, "AND"));
                case DbExpressionKind.Or: return new Sym(Binary((DbBinaryExpression)e, "OR"));
                case DbExpressionKind.Not:
                    return new Sym("(NOT " + Sql(((DbNotExpression)e).Argument) + ")");
                case DbExpressionKind.IsNull:
                    return new Sym("(" + Sql(((DbIsNullExpression)e).Argument) + " IS NULL)");
                case DbExpressionKind.Plus:
                case DbExpressionKind.Minus:
                case DbExpressionKind.Multiply:
                case DbExpressionKind.Divide:
                case DbExpressionKind.Modulo:
                    {
                        var arguments = ((DbArithmeticExpression)e).Arguments;
                        string op = e.ExpressionKind == DbExpressionKind.Plus ? "+" : e.ExpressionKind == DbExpressionKind.Minus ? "-"
                            : e.ExpressionKind == DbExpressionKind.Multiply ? "*" : e.ExpressionKind == DbExpressionKind.Divide ? "/" : "%";
                        return new Sym("(" + Sql(arguments[0]) + " " + op + " " + Sql(arguments[1]) + ")");
                    }
                case DbExpressionKind.UnaryMinus:
                    return new Sym("(-" + Sql(((DbArithmeticExpression)e).Arguments[0]) + ")");
                case DbExpressionKind.Case:
                    {
                        var c = (DbCaseExpression)e;
                        string sql = "CASE";
                        for (int i = 0; i < c.When.Count; i++)
                            sql += " WHEN " + Sql(c.When[i]) + " THEN " + Sql(c.Then[i]);
                        return new Sym(sql + " ELSE " + Sql(c.Else) + " END");
                    }
                case DbExpressionKind.Cast:
                    {
                        var cast = (DbCastExpression)e;
                        return new Sym("CAST(" + Sql(cast.Argument) + " AS " + CastType(cast.ResultType) + ")");
                    }
                case DbExpressionKind.Function:
                    {
                        var function = (DbFunctionExpression)e;
                        if (function.Function.NamespaceName == "Edm" && function.Function.Name == "Concat")
                            return new Sym("CONCAT(" + Sql(function.Arguments[0]) + ", " + Sql(function.Arguments[1]) + ")");
                        // Of the canonical functions only Edm.Concat is written; the string, date
                        // and math functions that Connector/NET turns into MySQL functions throw
                        // here.
                        throw new NotSupportedException("function " + function.Function.FullName);
                    }
                case DbExpressionKind.NewInstance:
                    {
                        var instance = (DbNewInstanceExpression)e;
                        var row = instance.ResultType.EdmType as RowType;
                        if (row == null)
                            break;
                        var fields = new Dictionary<string, Sym>();
                        for (int i = 0; i < row.Properties.Count; i++)
                            fields[row.Properties[i].Name] = Expr(instance.Arguments[i]);
                        return Sym.Row(fields);
                    }
            }
            // Kinds missing from the switch, such as Like, In or Exists, end here and throw, while
            // Connector/NET writes SQL for them.
            throw new NotSupportedException("expression node " + e.ExpressionKind);
        }

        private static string CastType(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32: return "SIGNED";
                case PrimitiveTypeKind.String: return "CHAR";
                case PrimitiveTypeKind.DateTime: return "DATETIME";
                // Casts go only to SIGNED, CHAR or DATETIME; a cast to any other type, such as
                // decimal, throws, where Connector/NET writes one.
                default: throw new NotSupportedException("cast to " + type.EdmType.Name);
            }
        }
    }
}
