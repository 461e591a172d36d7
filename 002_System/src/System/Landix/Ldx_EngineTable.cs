using System.Collections.Generic;

namespace System.Landix
{
    /// <summary>
    /// Cria ou atualiza uma tabela a partir das definições de campo (Fenvivik_Field). Cada campo
    /// criado, acrescentado ou alterado é registrado no LDXPCKOD (Ldx_PckOD), contra o qual a
    /// próxima atualização compara.
    /// </summary>
    public class Ldx_EngineTable
    {
        private Fenvivik_DbConnection Cn;
        private string _tabela;
        private List<Fenvivik_Field> _campos = new List<Fenvivik_Field>();

        public Ldx_EngineTable(Fenvivik_DbConnection _cn, string _nometabela)
        {
            this.Cn = _cn;
            this._tabela = _nometabela;
        }

        /// <summary>
        /// O campo recebe o banco da conexão, que escolhe a forma do SQL (SQLite ou SQL Server).
        /// </summary>
        public void AddField(Fenvivik_Field _campo)
        {
            _campo._typeconex = Cn.DataBaseType;
            this._campos.Add(_campo);
        }

        private static string DefinicaoCampo(Fenvivik_Field _campo)
        {
            string _def = _campo.NameValue + " " + _campo.TypeValue;
            if (_campo.NotNullExists)
                _def += " " + _campo.NotNullValue;
            // Texto vai entre aspas; os outros tipos, como estão.
            if (_campo.DefaultValueExists)
                _def += " DEFAULT " + (_campo.TypeDefValue == "C" ? "'" + _campo.DefaultValue.Replace("'", "''") + "'" : _campo.DefaultValue);
            if (_campo.PrimaryKeyExists)
                _def += " " + _campo.PrimaryKeyValue;
            if (_campo.AutoIncrementExists)
                _def += " " + _campo.AutoIncrementValue;
            return _def;
        }

        /// <summary>
        /// Cria a tabela que falta; na que existe, acrescenta o campo que falta e altera o que mudou
        /// desde o registro no LDXPCKOD. O SQLite não altera colunas: ali só o registro muda.
        /// Retorna false se algum comando falhar.
        /// </summary>
        public bool OpenUpgradeTable()
        {
            try
            {
                Ldx_PckOD _pckod = new Ldx_PckOD(Cn);
                bool _nova = !Cn.ExistTable(_tabela);
                if (_nova)
                {
                    // Registros de uma tabela apagada por fora saem antes de ela ser criada de novo.
                    if (_pckod.ExistsTable(_tabela))
                        _pckod.DropTable(_tabela);
                    string _defs = "";
                    foreach (Fenvivik_Field _campo in _campos)
                        _defs += (_defs.Length > 0 ? ", " : "") + DefinicaoCampo(_campo);
                    Cn.Execute("CREATE TABLE " + _tabela + " (" + _defs + ")");
                }
                foreach (Fenvivik_Field _campo in _campos)
                {
                    if (_pckod.ExistsField(_tabela, _campo.NameValue) && _pckod.FieldModificado(_tabela, _campo))
                        continue;
                    if (!Cn.ExisteField(_tabela, _campo.NameValue))
                        Cn.Execute("ALTER TABLE " + _tabela + " ADD " + DefinicaoCampo(_campo));
                    else if (!_nova && Cn.DataBaseType != Fenvivik_DbConnection.TDataBaseType.SQLITE)
                        Cn.Execute("ALTER TABLE " + _tabela + " ALTER COLUMN " + _campo.NameValue + " " + _campo.TypeValue + " " + (_campo.NotNullExists ? _campo.NotNullValue : "NULL"));
                    _pckod.DeleteField(_tabela, _campo.NameValue);
                    if (!_pckod.InsertField(_tabela, _campo.NameValue, _campo.TypeDefValue, _campo.SizeValue, _campo.PrecisaoValue,
                                            _campo.NotNullExists ? 1 : 0, _campo.DefaultValue, _campo.PrimaryKeyExists ? 1 : 0, _campo.AutoIncrementExists ? 1 : 0))
                        return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
            this._campos.Clear();
        }
    }
}
