using System;
using System.Data.SqlClient;
using System.IO;

namespace Renvozo.Turin.BLL.CSV
{
  /// <summary>
  /// Open CSV/tab delimited files in .NET.
  /// Reads a file with no formatting file and no field qualifiers.
  ///
  /// Enables importing of CSV|TSV file without having the actual 
  /// file, or plain SQL INSERT's.
  ///
  /// SELECT COUNT(*) FROM OPENROWSET (
  /// BULK 'c:\Temp\knownconversions.txt', 
  /// FORMATFILE='c:\Temp\knownconversions-nix.xml'
  /// )
  ///
  /// SELECT COUNT(*) FROM OPENROWSET (
  /// BULK 'c:\Temp\knownconversions.txt',
  /// FORMATFILE='c:\Temp\knownconversions-nix.xml',
  /// FIRSTROW=2
  /// ) 
  ///
  /// SELECT COUNT(1) FROM dbo.tblWalrusAUD 
  ///
  /// INSERT INTO tblWalrusAUD (Automobile, Bank, Cause) 
  ///  SELECT Automobile, Bank, Cause FROM OPENROWSET (
  ///    BULK 'c:\Temp\knownconversions.txt', 
  ///    FORMATFILE='c:\Temp\knownconversions-nix.xml' 
  ///  ) AS a
  ///
  /// INSERT INTO tblCarAUD (Make, Model) 
  /// SELECT Make, Model from OPENROWSET(BULK 'C:\Temp\TURIN.csv', 
  /// FORMATFILE = 'C:\Temp\TURIN.fmt', FIRSTROW = 2) AS a
  /// </summary>
  public class CSVImporter
  {
    #region Members 
    private string _strTable;
    private string _strSourceFile;
    private string _strConnect;
    private uint _uFirstRow = 1; private uint _uRowsAdded;
    private uint _uLastRow = 0;
    private string _strFieldTerminator = ",";
    /// <summary>
    /// Held as an escaped literal because it is meant for SQL text, not for splitting file content.
    /// </summary>
    private string _strRowTerminator = "\\r\\n";
    #endregion
    #region Properties
    public string TableName
    {
      get { return _strTable; }
      set { _strTable = value; }
    }
    public string SourceFile
    {
      get { return _strSourceFile; }
      set { _strSourceFile = value; }
    }
    public string ConnectString
    {
      get { return _strConnect; }
      set
      {
        int iVal = value.IndexOf("data source=",
          StringComparison.Ordinal);
        if (iVal >= 0)
          value = value.Substring(iVal);
        _strConnect = value.Replace("\"", "");
      }
    }
    public UInt32 RowsAdded
    {
      get { return _uRowsAdded; }
    }
    public UInt32 FirstRow
    {
      get { return _uFirstRow; }
      // FirstRow is 1-based; zero is ignored so FIRSTROW stays valid.
      set { if (value > 0) _uFirstRow = value; }
    }
    public UInt32 LastRow
    {
      get { return _uLastRow; }
      set { _uLastRow = value; }
    }
    public string FieldTerminator
    {
      get { return _strFieldTerminator; }
      set { if (value.Length > 0) _strFieldTerminator = value; }
    }
    public string RowTerminator
    {
      get { return _strRowTerminator; }
      set { if (value.Length > 0) _strRowTerminator = value; }
    }
    #endregion
    #region Constructors
    /// <summary>
    /// Only minimal initialization
    /// </summary>
    /// <param name="stringConnect"></param>
    /// <param name="strTableName"></param>
    /// <param name="strSourceFile"></param>
    public CSVImporter(string stringConnect, string strTableName, string strSourceFile)
    {
      _uLastRow = 0;
      _uRowsAdded = 0;
      ConnectString = stringConnect;
      TableName = strTableName;
      SourceFile = strSourceFile;
    }
    #endregion
    #region helper functions
    /// <summary>
    /// Fast and simple method to get the number of rows in the file.
    /// SLOW
    /// </summary>
    /// <returns></returns>
    public UInt32 SourceCount()
    {
      UInt32 u32Row = 0;
      using (StreamReader srInput = new StreamReader(_strSourceFile))
      {
        if (LastRow > 0)
          while (srInput.ReadLine() != null)
          {
            // With LastRow set, reading stops there, e.g. LastRow 10 on a 50-line file counts 10
            // lines.
            if (++u32Row >= _uLastRow) break;
          }
        else while (srInput.ReadLine() != null) u32Row++;
      }
      // Counts the rows from FirstRow on; e.g. 10 lines with FirstRow 2 gives 9. The guard keeps
      // the unsigned subtraction from wrapping when the file has fewer lines.
      return (((u32Row) > (_uFirstRow - 1)) ? (u32Row - _uFirstRow) + 1 : 0);
    }
    /// <summary>
    /// Still slow, but less slow
    /// </summary>
    /// <returns></returns>
    public UInt32 SourceCount(string fmtFile)
    {
      UInt32 iCount = 0;
      string strQuery;
      if (_uLastRow > 0)
        strQuery = string.Format("SELECT COUNT(*) FROM OPENROWSET (BULK '{0}', FORMATFILE='{1}', FIRSTROW={2}, LASTROW={3}) AS a", QuoteLiteral(_strSourceFile), QuoteLiteral(fmtFile), _uFirstRow, _uLastRow);
      else
        strQuery = string.Format("SELECT COUNT(*) FROM OPENROWSET (BULK '{0}', FORMATFILE='{1}', FIRSTROW={2}) AS a", QuoteLiteral(_strSourceFile), QuoteLiteral(fmtFile), _uFirstRow);
      using (SqlConnection dbcon = new SqlConnection(_strConnect))
      {
        dbcon.Open();
        SqlCommand dbcmd = new SqlCommand(strQuery, dbcon);
        using (SqlDataReader rdr = dbcmd.ExecuteReader())
        {
          if (rdr.Read())
            iCount = UInt32.Parse(rdr[0].ToString());
        }
      }
      return iCount;
    }
    /// <summary>
    /// Doubles single quotes so a path can sit inside a SQL string literal.
    /// </summary>
    private static string QuoteLiteral(string value)
    {
      return value == null ? null : value.Replace("'", "''");
    }
    #endregion
    #region public methods
    public bool Import(string strFieldList, string strSelect, string fmtFile)
    {
      // LastRow 0 means import through the end of the file; the table name and both column lists
      // are put into the SQL as given, unquoted.
      if (_uLastRow <= 0)
        return ExecImport(string.Format("INSERT INTO {0} ({1}) SELECT {2} FROM OPENROWSET (BULK '{3}', FORMATFILE='{4}', FIRSTROW={5}) AS a",
          _strTable, strFieldList, strSelect, QuoteLiteral(_strSourceFile), QuoteLiteral(fmtFile), _uFirstRow));
      return ExecImport(string.Format("INSERT INTO {0} ({1}) SELECT {2} FROM OPENROWSET (BULK '{3}', FORMATFILE='{4}', FIRSTROW={5}, LASTROW={6}) AS a",
        _strTable, strFieldList, strSelect, QuoteLiteral(_strSourceFile), QuoteLiteral(fmtFile), _uFirstRow, _uLastRow));
    }

    protected bool ExecImport(string strQuery)
    {
      using (SqlConnection dbcon = new SqlConnection(_strConnect))
      {
        dbcon.Open();
        SqlCommand dbcmd = new SqlCommand(strQuery, dbcon);
        // ExecuteNonQuery returns the number of inserted rows; the method returns true, and any
        // error surfaces as an exception instead of false.
        _uRowsAdded = (UInt32)dbcmd.ExecuteNonQuery();
      }
      return true;
    }
    #endregion
  }
}
