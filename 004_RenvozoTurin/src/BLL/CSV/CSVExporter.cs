/*
 * Runs a SQL query and streams the result rows as delimited text into the current HTTP response as
 * a file download. The connection string, query, terminators and file name are set through the
 * constructor or properties before Export is called. Export opens the connection and runs the
 * reader, then PrepareExport resets the response and sets the download headers. DoColumnHeaders
 * writes the header row, and each field then goes through Write, which adds its encoded byte size
 * to _lDataLength. FinishExport sends that total as Content-Length and ends the request. If the
 * query fails or returns no columns, the response is cleared and false is returned.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Renvozo.Turin.Data;
using System.Web;
using System.Globalization;

namespace Renvozo.Turin.BLL.CSV
{
    /** 
	 *  Access a database via SQL and dump the result to a comma
	 *  separated value stream. This method directly writes to the 
	 *  client with minimal buffering.
	 *  
	 *  If file extension is .csv then file opens in Excel.
	 *  
	 *  Tab delimited: 0x09
	 *  
	 **/

    public class CSVExporter
    {
        #region Members
        //  Access and modify major values
        private string _strQuery;
        private string _strConnect;
        private bool _bWindowPrompt;
        private string _strRowTerminator = "\r\n";
        private string _strFieldTerminator = ",";
        private string _strFileName = "File.csv";
        /// <summary>
        /// Byte count of everything written since the last ClearResponse, measured in the response
        /// encoding.
        /// </summary>
        private long _lDataLength;
        #endregion
        #region Properties
        public string QueryString
        {
            get { return _strQuery; }
            set { _strQuery = value; }
        }
        public string ConnectString
        {
            get { return _strConnect; }
            set
            {
                // The match is ordinal and so case-sensitive. For example, x;data
                // source=srv;initial catalog=db" keeps data source=srv;initial catalog=db once the
                // double quotes are removed. A null value throws.
                int iVal = value.IndexOf("data source=",
                  StringComparison.Ordinal);
                if (iVal >= 0)
                    value = value.Substring(iVal);
                _strConnect = value.Replace("\"", "");
            }
        }
        public bool WindowPrompt
        {
            get { return _bWindowPrompt; }
            set { _bWindowPrompt = value; }
        }
        public string RowTerminator
        {
            get { return _strRowTerminator; }
            set { _strRowTerminator = value; }
        }
        public string FieldTerminator
        {
            get { return _strFieldTerminator; }
            set { _strFieldTerminator = value; }
        }
        public string FileName
        {
            get { return _strFileName; }
            set
            {
                // An empty or whitespace-only name is ignored and the previous name, File.csv by
                // default, is kept. A null value throws.
                value = value.Trim();
                if (value.Length > 0)
                    _strFileName = value;
            }
        }
        #endregion
        #region Constructors
        public CSVExporter(string stringConnect, string stringQuery)
        {
            _lDataLength = 0; _bWindowPrompt = false;
            ConnectString = stringConnect;
            QueryString = stringQuery;
        }
        public CSVExporter(string stringConnect, IQueryable<Event> iq)
        {

        }
        public CSVExporter()
        {
            _lDataLength = 0; _bWindowPrompt = false;
        }
        #endregion
        #region helper functions
        protected void ClearResponse()
        {
            // The content, the headers and the byte tally are all reset, so a failed export sends
            // no partial body and the next count starts at zero.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.ClearContent();
            HttpContext.Current.Response.ClearHeaders();

            _lDataLength = 0;
        }
        protected void PrepareExport()
        {
            ClearResponse();
            // With WindowPrompt set, the header asks for inline display. Otherwise the browser is
            // told to save the file under _strFileName.
            if (_bWindowPrompt)
            {
                HttpContext.Current.Response.AddHeader("Content-Disposition",
                  "inline; filename=" + _strFileName);
            }
            else
            {
                HttpContext.Current.Response.AddHeader("Content-Disposition",
                  "attachment; filename=" + _strFileName);
            }
            HttpContext.Current.Response.ContentType = "application/octet-stream";
            HttpContext.Current.Response.AddHeader("Pragma", "public");
        }
        protected void FinishExport()
        {
            // The length counts encoded bytes written, so it matches the body in the response encoding.
            HttpContext.Current.Response.AddHeader("Content-Length",
              _lDataLength.ToString(CultureInfo.InvariantCulture));
            HttpContext.Current.Response.Flush();
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
        protected int DoColumnHeaders(SqlDataReader rdr)
        {
            if (rdr == null)
                return 0;
            int i;
            int cnt = rdr.FieldCount;
            // Column names are joined by the field terminator, with none before the first. Unlike
            // string values, the names are not stripped of the terminator.
            for (i = 0; i < cnt; ++i)
            {
                if (i == 0)
                    Write(rdr.GetName(i));
                else
                    Write(_strFieldTerminator + rdr.GetName(i));
            }
            Write(_strRowTerminator);
            return cnt;
        }
        protected void Write(string str)
        {
            // The tally counts bytes, not characters: with UTF-8, "é" adds 2.
            _lDataLength += HttpContext.Current.Response.ContentEncoding.GetByteCount(str);
            HttpContext.Current.Response.Write(str);
        }
        #endregion
        #region public methods
        public bool Export()
        {
            SqlConnection dbcon = null;
            try
            {
                dbcon = new SqlConnection(_strConnect);
                dbcon.Open();
                SqlCommand dbcmd = new SqlCommand(_strQuery, dbcon);
                SqlDataReader rdr = dbcmd.ExecuteReader();
                PrepareExport();
                int cnt;
                // A null reader or a result with zero columns counts as a failure, so the headers
                // already set are cleared again.
                if ((cnt = DoColumnHeaders(rdr)) == 0)
                {
                    ClearResponse();
                    return false;
                }
                Type tpSt = Type.GetType("System.String");
                Type tpDt = Type.GetType("System.DateTime");
                while (rdr.Read())
                {
                    Type tp = rdr[0].GetType();
                    // The first column gets no leading terminator. String values have the
                    // terminator removed, so with "," the value a,b is written as ab. DateTime
                    // values are written in yyyy-MM-dd HH:mm:ss.fff form, independent of the
                    // server culture.
                    if (tp == tpSt) Write(rdr[0].ToString().Replace(_strFieldTerminator, ""));
                    else if (tp == tpDt) Write(rdr.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss.fff"));
                    else Write(rdr[0].ToString());
                    for (int i = 1; i < cnt; ++i)
                    {
                        // A database NULL comes back as DBNull, whose ToString is empty, so NULL
                        // fields become empty fields between terminators.
                        tp = rdr[i].GetType();
                        if (tp == tpSt) Write(_strFieldTerminator + rdr[i].ToString().Replace(_strFieldTerminator, ""));
                        else if (tp == tpDt) Write(_strFieldTerminator + rdr.GetDateTime(i).ToString("yyyy-MM-dd HH:mm:ss.fff"));
                        else Write(_strFieldTerminator + rdr[i]?.ToString());
                    }
                    Write(_strRowTerminator);
                }
                // On the success path the reader is closed here; the connection is disposed below.
                rdr.Close();
            }
            catch
            {
                // Any exception from the connection, the reader or a write clears the response and
                // returns false. FinishExport is then skipped, while finally still disposes the
                // connection.
                ClearResponse();
                return false;
            }
            finally
            {
                if (dbcon != null)
                    dbcon.Dispose();
            }
            FinishExport();
            return true;
        }
        #endregion
    }
}
