using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace System.Landix
{
    /// <summary>
    /// Replaces each %key% with its value, working through the keys in the order they were added.
    /// </summary>
    public class Ldx_Parser
    {
        internal class itemparser
        {
            private string _key = "";
            private string _value = "";
            internal string Key
            {
                get
                {
                    return this._key;
                }
            }
            internal string Value
            {
                get
                {
                    return this._value;
                }
            }

            internal itemparser(string key, string value)
            {
                this._key = key;
                this._value = value;
            }
        }

        private List<itemparser> _list = new List<itemparser>();

        public void Clear()
        {
            this._list.Clear();
        }

        /// <summary>
        /// Duplicate keys are allowed; the first one added takes the match and later ones find
        /// nothing left to replace.
        /// </summary>
        public void Add(string key, string value)
        {
            this._list.Add(new itemparser(key, value));
        }

        /// <summary>
        /// A value that contains another key's %...% can be replaced again by a key later in the
        /// list.
        /// Keys are replaced in the order added, so a value holding another %key% is replaced again
        /// by a later entry. With A=x added first, "%A%-%A%" becomes "x-x".
        /// </summary>
        public string Parser(string _str)
        {
            string result = _str;
            for (int i = 0; i < this._list.Count; i++)
            {
                result = result.Replace("%" + this._list[i].Key + "%", this._list[i].Value);
            }
            return result;
        }
    }
}
