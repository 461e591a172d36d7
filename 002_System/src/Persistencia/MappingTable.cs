using System;
using System.Collections.Generic;

namespace Persistencia
{
    /// <summary>
    /// Holds the column mappings of one table: each entry pairs a database field name with the
    /// class property it fills.
    /// </summary>
    public class MappingTable
    {
        private String _tablename = "";

        public String NomeTabela
        {
            get { return _tablename; }
            set { _tablename = value; }
        }

        /// <summary>
        /// Pega a os campos configurados para a tabela.
        /// </summary>
        private List<TableField> fields = new List<TableField>();

        /// <summary>
        /// The name is stored as given; an empty or null name is not rejected here.
        /// </summary>
        public MappingTable(string tablename)
        {
            _tablename = tablename;
        }

        /// <summary>
        /// Pega a lista de campos configurados para a tabela.
        /// </summary>
        public List<TableField> Fields
        {
            get { return fields; }
        }

        /// <summary>
        /// Adiciona um novo campo a tabela.
        /// </summary>
        /// <param name="field">Nome real do campo.</param>
        /// <param name="atributo">Nome da propriedae na classe.</param>
        /// <param name="key">Identifica se o campo é chave primária ou não.</param>
        /// <param name="notnull">Identifica se o campo não pode ter valores nulos.</param>
        public void AddField(string field, string atributo, bool key, bool notnull)
        {
            // Fields are kept in call order, and adding the same field twice produces two entries.
            Fields.Add(new TableField(field, atributo, key, notnull));
        }
    }
}
