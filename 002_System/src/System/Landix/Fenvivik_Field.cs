using System;
namespace System.Landix
{
  /// <summary>
  /// TField é utilizado no processo de criação de tabelas e validação de campos
  /// 
  /// </summary>
  public class Fenvivik_Field
  {
    private string fieldname;
    private Fenvivik_Enum.DataTypes type;    
    private int size;
    private int precisao;
    private bool notnull;
    private string defaultvalue;
    private bool primarykey;
    private bool autoincrement;
    /// <summary>
    /// Set by Ldx_EngineTable.AddField from the connection's engine. It picks the SQL dialect in
    /// TypeValue and AutoIncrementValue.
    /// </summary>
    internal Fenvivik_DbConnection.TDataBaseType _typeconex;    
    /// <summary>
    /// Construtor da Classe
    /// </summary>
    /// <param name="_FieldName">Nome do Campo</param>
    /// <param name="_type">Tipo do Campo</param>
    /// <param name="_size">Tamanho do Campo</param>
    /// <param name="_precisao">Precisão caso o campo seja do tipo Float</param>
    /// <param name="_NotNull">Se verdadeiro o campo será Not null</param>
    /// <param name="_Default">Se existir defaultvalue ele será snalizado </param>
    /// <param name="_PrimaryKey">Se verdadeiro será campo chave da tabela </param>
    /// <param name="_AutoIncrement">Se verdadeiro o campo será auto incremental</param>
    public Fenvivik_Field(string _FieldName, Fenvivik_Enum.DataTypes _type, int _size, int _precisao, bool _NotNull, string _Default, bool _PrimaryKey, bool _AutoIncrement)
    {
      fieldname = _FieldName;
      type      = _type;
      size      = _size;
      precisao  = _precisao;
      notnull   = _NotNull;
      defaultvalue = _Default;
      primarykey   = _PrimaryKey;
      autoincrement = _AutoIncrement;
    }
    /// <summary>
    /// Campo sem valor default, que não é chave nem auto incremental
    /// </summary>
    public Fenvivik_Field(string _FieldName, Fenvivik_Enum.DataTypes _type, int _size, int _precisao, bool _NotNull)
      : this(_FieldName, _type, _size, _precisao, _NotNull, null, false, false)
    {
    }
    public string DefaultValue
    {
      get { 
        // A null default reads as an empty string, so the value can always be concatenated.
        if (defaultvalue==null)
          return "";
        return defaultvalue; 
      }
    }
    public bool DefaultValueExists
    {
      get {
        if (defaultvalue == null)
          return false;
        // For string fields an empty or blank default still counts as present; other types need
        // non-blank text.
        if (TypeDefValue == "C")
          return true;
        return defaultvalue.Trim() != ""; 
      }
    }
    public bool AutoIncrementExists
    {
      get { return autoincrement; }
    }
    public string AutoIncrementValue
    {
      get { 
        if (AutoIncrementExists)
        {
          // SQLite uses the AUTOINCREMENT keyword; every other connection type gets IDENTITY(1,1),
          // starting at 1 and stepping by 1.
          if (_typeconex == Fenvivik_DbConnection.TDataBaseType.SQLITE)
            return "AUTOINCREMENT";
          return "IDENTITY(1,1)";
        }
        return ""; 
      }
    }
    public string NameValue
    {
      get { return fieldname; }
    }
    public bool PrimaryKeyExists
    {
      get { return primarykey; }
    }
    public string PrimaryKeyValue
    {
      get { 
        if (PrimaryKeyExists)
          return "PRIMARY KEY";
        return ""; 
      }
    }
    public int SizeValue
    {
      get { return size; }
    }
    public int PrecisaoValue
    {
      get { return precisao; }
    }
    public bool NotNullExists
    {
      get { return notnull; }
    }
    public string NotNullValue
    {
      get { 
        if (NotNullExists)
          return "NOT NULL";
        return ""; 
      }
    }
    public string TypeValue
    {
      get { 
        if (type==Fenvivik_Enum.DataTypes.Integer)
          return "INTEGER";
        if (type==Fenvivik_Enum.DataTypes.String)
        {
          // Size is the character length: Size 30 gives VARCHAR(30) on SQLite and NVARCHAR(30)
          // elsewhere.
          if (_typeconex == Fenvivik_DbConnection.TDataBaseType.SQLITE)
            return "VARCHAR(" + SizeValue.ToString() + ")";
          return "NVARCHAR(" + SizeValue.ToString() + ")";
        }
        if (type == Fenvivik_Enum.DataTypes.Decimal)
        {
          if (_typeconex == Fenvivik_DbConnection.TDataBaseType.SQLITE)
            return "FLOAT";
          // SQLite gets FLOAT and ignores size and precision; elsewhere Size 10 and precision 2
          // give NUMERIC(10,2).
          return "NUMERIC(" + SizeValue.ToString() + "," + PrecisaoValue.ToString() + ")";
        }          
        // SQLite keeps a DateTime as INTEGER seconds since 1970; elsewhere it is a DATETIME column.
        if (type == Fenvivik_Enum.DataTypes.DateTime && _typeconex != Fenvivik_DbConnection.TDataBaseType.SQLITE)
          return "DATETIME";
        // Boolean and any type not listed above all map to INTEGER.
        if(type == Fenvivik_Enum.DataTypes.Boolean)
          return "INTEGER";
        return "INTEGER";
      }
    }
    public string TypeDefValue
    {
      get { 
        if (type==Fenvivik_Enum.DataTypes.Integer)
          return "I";
        if (type==Fenvivik_Enum.DataTypes.String)
          return "C";
        if (type==Fenvivik_Enum.DataTypes.Decimal)
          return "F";
        if(type == Fenvivik_Enum.DataTypes.Boolean)
          return "B";
        // Any type not listed above yields "T".
        return "T"; 
      }
    } 
  }
}
