namespace Modelo
{
    /// <summary>
    /// One SQL command of a block. The block's first command still carries the
    /// "#TITULO ... #BEGIN" header, which is left out of the SQL.
    /// </summary>
    public class MD_Comando
    {
        private MD_BlocoComando _bloco;
        public MD_BlocoComando Bloco{
            get{return _bloco;}
        }

        private string _sql;
        public string Sql{
            get{return _sql;}
        }

        public MD_Comando(MD_BlocoComando bloco, string comando)
        {
            _bloco = bloco;
            if (comando.Contains("#TITULO"))
                comando = comando.Substring(comando.IndexOf("#BEGIN") + 6);
            _sql = comando.Trim();
        }
    }
}
