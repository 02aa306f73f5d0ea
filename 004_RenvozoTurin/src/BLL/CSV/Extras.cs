using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Renvozo.Turin.BLL.CSV
{
    public static class Extras
    {
        /// <summary>
        /// Builds a bcp format file from the CSV header row, bulk-loads the file into the Event
        /// table via CSVImporter, and reports source and added row counts. Returns false when the
        /// file has no header line.
        /// </summary>
        public static bool ImportEventCSV(string strConnection, string strFilePath, int userId, ref uint uSourceCount, ref uint uRowsAdded)
        {

#region BCP Format File and Column List Generation
            // Column list and select list grow in step, so the nth entry of one matches the nth of
            // the other; UserID always comes first with the caller's id.
            string strColumnList = "UserID";
            string strSelectColumns = string.Format("{0} AS UserID", userId);
            CSVImporter importer = new CSVImporter(strConnection, "Event", strFilePath);
            // A fresh GUID name keeps concurrent imports from sharing one format file in the temp
            // folder.
            string strTempFormatFile = string.Format("{0}{1}.fmt", Path.GetTempPath(), Guid.NewGuid());

            try
            {
                //BCP Format File Overrides - Map CSV Column Name, Field Size, and Field to Dest Name
                Dictionary<string, string> dColumns = new Dictionary<string, string>() {
                    {"EVENTID","32~EventID"},
                    {"CONCURRENCYID", "64~ConcurrencyID"},
                    {"USERID", "32~UserID"},
                    {"RECORDNUMBER", "32~RecordNumber"},
                    {"EVENTTYPEID", "32~EventTypeID~"},
                    {"EVENTSUBTYPEID", "32~EventSubTypeID~"},
                    {"VALUE", "32~Value~"},
                    {"DELETED", "16~Deleted~"},
                    {"DEVICEID", "128~DeviceID~"},
                    {"DEVICEMODEL", "128~DeviceModel~"},
                    {"SENSORID", "128~SensorID~"},
                    {"COMMENTS", "4096~Comments~"},
                    {"EVENTDATE", "64~EventDate~"},
                    {"TIMEPERIODID", "32~TimePeriodID~"},
                    {"INTENSITY", "32~Intensity~"},
                    {"FLAGS", "16~Flags~"},
                    {"RAWDATA", "32~CONVERT (BINARY(16), RAWDATA) AS RAWDATA~"},
                    {"CREATEDATE", "64~GETDATE() AS CreateDate~"},
                    {"CREATEBY", "256~ISNULL(CreateBy, '') AS CreateBy~"},
                    {"UPDATEDATE", "64~UpdateDate~"},
                    {"UPDATEBY", "256~UpdateBy~"},
                    {"ISVALID", "16~IsValid~"}
                };


                // Only the first line is read here; data rows are left to bcp.
                using (StreamReader fsXL = new StreamReader(strFilePath))          //read only stream for the source CSV to parse headers
                {
                    string strLine = fsXL.ReadLine();
                    if (strLine == null)   // if we didn't get a header  then we can't import nuttin'
                        return false;

                    using (StreamWriter sw = new StreamWriter(strTempFormatFile))          //write only stream for the target generated format file
                    {
                        // Quotes are stripped and the header is split on bare commas, so a quoted
                        // header name containing a comma would split into two columns.
                        string[] strColumns = strLine.Replace("\"", "").Split(',');                 //parse the csv header row 
                        int nOrdinal = 1;                           //column ordinal 
                        int nCount = strColumns.Count();            //column count

                        // First two lines of a non-XML bcp format file: the format version, then
                        // the number of fields.
                        sw.WriteLine("10.0");
                        sw.WriteLine(nCount);

                        for (int n = 0; n < nCount; n++)                                            //loop thru header columns
                        {
                            // Header names are matched case-insensitively by upper-casing against
                            // the map keys.
                            if (dColumns.ContainsKey(strColumns[n].ToUpper()))                      //check to see if column is mapped in this import            
                            {
                                // Map values are "length~select expression~"; the trailing tilde
                                // makes entries meant for the select list split into three or more
                                // parts.
                                string[] values = dColumns[strColumns[n].ToUpper()].Split('~'); //get the target column from the mapping dictionary
                                // Each field line is ordinal, SQLCHAR, prefix 0, length,
                                // terminator, server column, name and an empty collation. The last
                                // field ends at a CRLF and every other field at a comma.
                                sw.WriteLine("{0}\t{1}\t{2}\t{3}\t\"{4}\"\t{5}\t{6}\t{7}", nOrdinal, "SQLCHAR", 0                         //format the format file column data
                                    , values[0], n == nCount - 1 ? @"\r\n" : @",", nOrdinal, strColumns[n], @"""""");           // values[0] should be length of field

                                // EventID, ConcurrencyID, UserID and RecordNumber split into only
                                // two parts, so they are read from the file but never selected;
                                // UserID instead comes from the parameter.
                                if (values.GetLength(0) >= 3)
                                {
                                    //Concat the source column list
                                    strColumnList += string.Format(", {0}", strColumns[n]);

                                    //For our purposes we use a select string rather than the column names
                                    //since we have minor tweaks
                                    strSelectColumns += string.Format(", {0}", values[1]);
                                }
                            }
                            else
                            {
                                //We use a generated field and leave source-to-target matching to chance
                                sw.WriteLine("{0}\t{1}\t{2}\t{3}\t\"{4}\"\t{5}\t{6}\t{7}", nOrdinal, "SQLCHAR", 0                         //format the format file column data
                                    , 256, n == nCount - 1 ? @"\r\n" : @",", nOrdinal, "FIELD" + nOrdinal.ToString(), @""""""); //as above but we generate a column name
                            }
                            // The ordinal rises for every header column, mapped or not, so the
                            // format file fields stay aligned with the CSV positions.
                            nOrdinal++;
                        }
                    }
                }
            }
            catch
            {
                // Only the format file is removed before the exception is rethrown.
                File.Delete(strTempFormatFile);         //we did not succeed; clean up generated format file
                throw;
            }
#endregion

#region BCP Import
            //Get the mapper ready
            importer.FirstRow = 2;                                              // 1st row might be a header, so skip it

            //Do some work (BCP) 
            bool bResult = importer.Import(strColumnList, strSelectColumns, strTempFormatFile);
            // Source count is reported even when the import fails; rows added is zero on failure.
            uSourceCount = importer.SourceCount();
            uRowsAdded = bResult ? (uint)importer.RowsAdded : 0;

            //Clean up generated format file
            File.Delete(strTempFormatFile);                                     //clean up format file 

            return bResult;                                                     //get a result
#endregion
            
        }
    }
}
