using System;

namespace Persistencia
{
    /// <summary>
    /// Describes one mapped column. Field name, property name and key flag are fixed at
    /// construction, while NotNull and IncField stay writable.
    /// </summary>
    public class TableField
    {
        private String _field = "";
        private String _atributo = "";
        private Boolean _key;
        /// <summary>
        /// Starts as true but the constructor always overwrites it, so only the constructor
        /// argument counts.
        /// </summary>
        private Boolean _notnull = true;
        /// <summary>
        /// Never set by the constructor, so a new field is not an increment field until IncField is
        /// assigned.
        /// </summary>
        private Boolean _incfield = false;


        /// <summary>
        /// Pega o nome físico / banco do campo.
        /// </summary>
        public String Field
        {
            get { return _field; }
        }

        /// <summary>
        /// Pega o nome lógico/ da classe / banco orientado a objetos do Campo.
        /// </summary>
        public String Atributo
        {
            get { return _atributo; }
        }

        /// <summary>
        /// Pega se a chave é primária.
        /// </summary>
        public Boolean Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Pega e atribui se o campo não pode ter valores nulos.
        /// </summary>
        public Boolean NotNull
        {
            get { return _notnull; }
            set { _notnull = value; }
        }

        /// <summary>
        /// Pega e atribui se o campo é de incremento.
        /// </summary>
        public Boolean IncField
        {
            get { return _incfield; }
            set { _incfield = value; }
        }

        /// <summary>
        /// No check is made that the names are non-empty or that a key field is also NotNull.
        /// </summary>
        public TableField(String field, String atribute, Boolean key, Boolean notnull)
        {
            _field = field;
            _atributo = atribute;
            _key = key;
            _notnull = notnull;
        }
    }
}
