using System.Collections.Generic;

namespace System.Landix
{
	public class Ldx_Parser
	{
	    internal class itemparser
        {
            private string      _key   = "";
            private string      _value = "";

            internal String Key
		    {
		      get { return _key; }
		    }

            internal String Value
            {
                get { return _value; }
            }

            internal itemparser(string key, string value)
            {
                _key   = key;
                _value = value;
            }
        }

        private List<itemparser> _list = new List<itemparser>();

		public void Clear()
		{
			_list.Clear();
		}
			
		public void Add(string key, string value)
		{
			_list.Add(new itemparser(key, value));
		}
			
		/// <summary>
		/// Keys are replaced in the order added, so a value holding another %key% is replaced again
		/// by a later entry. With A=x added first, "%A%-%A%" becomes "x-x".
		/// </summary>
		public string Parser(string _str)
		{
        	string	x = _str;
			for (int i = 0; i < _list.Count; i++)
			{
				x = x.Replace("%" + _list[i].Key + "%", _list[i].Value);
			}
			return x;
		}
	}
}
