/*
 * Turns the raw text of an FTP directory listing into a list of ArchivoFTP entries. GetList splits
 * the text into lines and uses GuessFileListStyle to pick one style, Unix or Windows, for the
 * whole listing. It then sends each line of that style to the matching record parser. Each parser
 * cuts the line into fields by position or by spaces and builds an ArchivoFTP with the ManejoFTP
 * given to the constructor and the directory name.
 */
using System;
using System.Collections.Generic;

using System.Text.RegularExpressions;
using System.Globalization;

namespace SymeNix.FTP
{
    internal class ParseListDirectory
    {
        /// <summary>
        /// Passed unchanged into every ArchivoFTP this parser builds.
        /// </summary>
        private SymeNix.FTP.ManejoFTP _ManejoFTP = null;


        internal ParseListDirectory(SymeNix.FTP.ManejoFTP ManejoFTP)
        {
            _ManejoFTP = ManejoFTP;
        }

        /// <summary>
        /// One style is picked from the first recognisable line and used for every line. Lines
        /// that are not entries of that style, such as blank lines or the "total" line of a Unix
        /// listing, are skipped, the "." and ".." entries are dropped, and an unknown style gives
        /// an empty list.
        /// </summary>
        public List<ArchivoFTP> GetList(string datastring, string Directorio)
        {
            List<ArchivoFTP> myListArray = new List<ArchivoFTP>();
            // Lines from a CRLF listing keep their trailing '\r'; both record parsers Trim the
            // line before cutting it.
            string[] dataRecords = datastring.Split('\n');
            FileListStyle _directoryListStyle = GuessFileListStyle(dataRecords);
            foreach (string s in dataRecords)
            {
                // Each line is checked alone against the chosen style, so a "total 12" line or a
                // blank line is skipped rather than parsed.
                if (_directoryListStyle != FileListStyle.Unknown && GuessFileListStyle(new string[] { s }) == _directoryListStyle)
                {
                    ArchivoFTP f = null;
                    switch (_directoryListStyle)
                    {
                        case FileListStyle.UnixStyle:
                            f = ParseFileStructFromUnixStyleRecord(s, Directorio);
                            break;
                        case FileListStyle.WindowsStyle:
                            f = ParseFileStructFromWindowsStyleRecord(s, Directorio);
                            break;
                    }
                    // f is always set here, because an Unknown style never reaches the switch.
                    if (f.Nombre != "." && f.Nombre != "..")
                        myListArray.Add(f);
                }
            }
            return myListArray;
        }

        private ArchivoFTP ParseFileStructFromWindowsStyleRecord(string Record, string Directorio)
        {
            //Assuming the record style as
            // 02-03-04  07:46PM       <DIR>          Append
            string processstr = Record.Trim();
            // For "02-03-04  07:46PM  <DIR>  Append" the date is "02-03-04" and the time is
            // "07:46PM". Both are read with en-US rules, so the date is taken as month-day-year.
            string dateStr = processstr.Substring(0, 8);
            processstr = processstr.Substring(8, processstr.Length - 8).Trim();
            string timeStr = processstr.Substring(0, 7);
            processstr = processstr.Substring(7, processstr.Length - 7).Trim();
            System.DateTime myDateTime =
                    System.DateTime.Parse(dateStr + " " + timeStr, System.Globalization.CultureInfo.GetCultureInfo("en-US").DateTimeFormat, System.Globalization.DateTimeStyles.NoCurrentDateDefault);

            bool _IsDirectory = false;
            long lSize = 0;
            // A directory has no size field, so it keeps size 0 and the text after "<DIR>" is its
            // name.
            if (processstr.Substring(0, 5) == "<DIR>")
            {
                _IsDirectory = true;
                processstr = processstr.Substring(5, processstr.Length - 5).Trim();
            }
            else
            {

                string[] strArray = processstr.Split(new char[] { ' ' });
                // The first token is the byte count, and the rest of the line, spaces included, is
                // the file name.
                lSize = long.Parse(strArray[0].Trim());
                processstr = processstr.Substring(strArray[0].Length).Trim();
                _IsDirectory = false;
            }

            ArchivoFTP f = new ArchivoFTP(_ManejoFTP, Directorio, processstr, lSize, myDateTime, _IsDirectory);


            return f;
        }

        private FileListStyle GuessFileListStyle(string[] recordList)
        {
            foreach (string s in recordList)
            {
                // The ten positions must each hold '-' or the one letter allowed there, such as
                // "drwxr-xr-x". Because the pattern has ten one-character groups checked against
                // exactly ten characters, the whole prefix must match.
                if (s.Length > 10
                 && Regex.IsMatch(s.Substring(0, 10), "(-|d)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)"))
                {
                    // The first line that matches either test decides the style for the whole
                    // listing.
                    return FileListStyle.UnixStyle;
                }
                else if (s.Length > 8
                 && Regex.IsMatch(s.Substring(0, 8), "[0-9][0-9]-[0-9][0-9]-[0-9][0-9]"))
                {
                    return FileListStyle.WindowsStyle;
                }
            }
            return FileListStyle.Unknown;
        }

        private ArchivoFTP ParseFileStructFromUnixStyleRecord(string Record, string Directorio)
        {
            /* Assuming record style as
                dr-xr-xr-x   1 owner    group               0 Nov 25  2002 bussys
            */
            string processstr = Record.Trim();
            string flagsStr = processstr.Substring(0, 9); // copio los primeros 9 caracteres pero no recorto
            bool _IsDirectory = (flagsStr[0] == 'd');

            // Skips the ten flag characters and the separator after them. The link count, owner
            // and group are then cut off in that order.
            processstr = processstr.Substring(11).Trim();
          string fldcnt =  _cutSubstringFromStringWithTrim(ref processstr, ' ', 0);
          string owner = _cutSubstringFromStringWithTrim(ref processstr, ' ', 0);
          string group = _cutSubstringFromStringWithTrim(ref processstr, ' ', 0);

            // For "0 Nov 25  2002 bussys" this gives [0, Nov, 25, 2002, bussys]: size, month, day,
            // then the year or a time, and the name parts from index 4.
            string[] arrayTamanoFechaNombre = processstr.Split(new char[] { ' ' },StringSplitOptions.RemoveEmptyEntries );
            long lSize = long.Parse(arrayTamanoFechaNombre[0]);
            System.DateTime myDateTime = System.DateTime.MinValue;

            string sAnio = "";
            string sTime = "";

            // si el 4o dato contiene ':' es una hora y el año es el actual, de lo contrario es el año
            if (arrayTamanoFechaNombre[3].Contains(":"))
            {
                sAnio = System.DateTime.Now.Year.ToString();
                sTime = arrayTamanoFechaNombre[3];
            }
            else
            {
                sAnio = arrayTamanoFechaNombre[3];
                sTime = "00:00";
            }
            // The date text is built as day-month-year time. The example above gives "25-Nov-2002
            // 00:00".
            myDateTime = DateTime.Parse(arrayTamanoFechaNombre[2] + "-" + arrayTamanoFechaNombre[1] + "-" + sAnio + " " + sTime, System.Globalization.CultureInfo.GetCultureInfo("en-US").DateTimeFormat, System.Globalization.DateTimeStyles.NoCurrentDateDefault);

            // A listing that shows a time instead of a year is given the current year. If that
            // puts the month after the current month, the year before is used instead, so "Dec 10
            // 09:00" read in March becomes December of the previous year.
            if (myDateTime.Year == System.DateTime.Now.Year && myDateTime.Month > System.DateTime.Now.Month)
                myDateTime = myDateTime.AddYears(-1);

            // leo el nombre de los archivos desde el campo 4 hasta el final.

            string fileName = "";

            for (int i = 4; i < arrayTamanoFechaNombre.Length; i++)
	        {
	            fileName = fileName + arrayTamanoFechaNombre[i] + " ";
	        }

            return new ArchivoFTP(_ManejoFTP, Directorio, fileName.TrimEnd(), lSize , myDateTime, _IsDirectory);
        }

        private string _cutSubstringFromStringWithTrim(ref String s, char c, int startIndex)
        {
            // If c is not found, pos1 is -1 and Substring throws ArgumentOutOfRangeException.
            int pos1 = s.IndexOf(c, startIndex);
            string retString = s.Substring(0, pos1);
            // The separator and the spaces after it are removed, so the next call starts at the
            // next field.
            s = (s.Substring(pos1)).Trim();
            return retString;
        }
    }

}  //end of namespace SymeNix.FTP
