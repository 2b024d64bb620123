/*
 * Loads a tab-separated table that links road map ids to a road number, an HP number and a meter
 * range counted from the HP, and answers lookups both ways. ReadHPFile must run first; it fills
 * two shared hashtables, one keyed by road map id and one keyed by municipality, road and HP
 * number with a list of entries. The keyed GetHPData filters that list to entries whose meter
 * range covers a given meter value. DistanceFromHP turns a position along a road into HP meters by
 * linear interpolation over an entry's range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace CytaRix.GIS
{
    /// <summary>
    /// MeterFromHPEnd may be lower than MeterFromHPStart; both GetHPData and DistanceFromHP handle
    /// ranges that run in either direction.
    /// </summary>
    public class HPData
    {
        public int MeterFromHPEnd { get; set; }
        public int RoadMapId { get; set; } 
        public string MunicipalityCode { get; set; }
        public int MeterFromHPStart { get; set; }
        public string HPNumber { get; set; }
        public string RoadNumber { get; set; }

        public HPData()
        {

        }
    }

    public class HPDataHandler
    {
        // Hashtables
        Hashtable htRoadIdToHPData = new Hashtable();
        Hashtable htRoadAndHPToHPDatas = new Hashtable(); // Key = municipality-number + road-number + hp-number, value = List<HPData>
        /// <summary>
        /// Set only after every data line has been read without an exception.
        /// </summary>
        bool bInitialized = false;

        private const string HP_FILE_HEADER_TYPE = "HP File";
        private const int HP_FILE_VERSION = 2;

        /// <summary>
        /// Returns false when the file cannot be opened or the header or version is not accepted. A
        /// data line with too few fields or a non-numeric value throws instead, leaving the lines
        /// read so far in the tables.
        /// </summary>
        public bool ReadHPFile(string strFilePath)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(strFilePath, Encoding.ASCII);
            }
            catch (Exception)
            {
                return false;
            }

            using StreamReader srClosed = sr;

            // A missing first line becomes an empty string, which fails the header check. The
            // header is the type text, a tab, then the version number.
            string[] strHeaderFields = (sr.ReadLine() ?? "").Split(new char[] { '\t' });
            if (strHeaderFields.Length == 0 || strHeaderFields[0] != HP_FILE_HEADER_TYPE)
            {
                return false;
            }
            int iVersion = 0;
            try
            {
                // A header with no second field throws here; the catch turns that and any parse
                // error into false.
                iVersion = Convert.ToInt32(strHeaderFields[1]);
                if (iVersion < 1 || iVersion > HP_FILE_VERSION)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            // The second line is skipped without being checked.
            sr.ReadLine(); // An empty line

            while (sr.Peek() >= 0)
            {
                string[] strLineFields = sr.ReadLine().Split(new char[] { '\t' });

                // Required fields from the version we require support for

                int iStrinIndexLineFields = 0;

                // Field order: road map id, municipality code (only from version 2 on), road
                // number, HP number, meters from start, meters from end. Version 1 entries get an
                // empty municipality code.
                string strRoadMapId = strLineFields[iStrinIndexLineFields++];

                string strMunicipalityCode;
                if (iVersion > 1)
                {
                    strMunicipalityCode = strLineFields[iStrinIndexLineFields++];
                }
                else
                {
                    strMunicipalityCode = "";
                }

                string strRoadNumber = strLineFields[iStrinIndexLineFields++];
                string strHPNumber = strLineFields[iStrinIndexLineFields++];
                string strMeterFromHPStart = strLineFields[iStrinIndexLineFields++];
                string strMeterFromHPEnd = strLineFields[iStrinIndexLineFields++];

                int iRoadMapId = Convert.ToInt32(strRoadMapId);
                System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
                // Meter values use a comma as the decimal separator and are rounded to whole
                // meters with ties to even, so "12,5" becomes 12 and "13,5" becomes 14.
                format.NumberDecimalSeparator = ",";
                int iMetersFromHPStart = Convert.ToInt32(Convert.ToDouble(strMeterFromHPStart, format));
                int iMetersFromHPEnd = Convert.ToInt32(Convert.ToDouble(strMeterFromHPEnd, format));
                

                HPData hpData = new HPData();
                hpData.RoadMapId = iRoadMapId;
                hpData.MunicipalityCode = strMunicipalityCode;
                hpData.RoadNumber = strRoadNumber;
                hpData.HPNumber = strHPNumber;
                hpData.MeterFromHPStart = iMetersFromHPStart;
                hpData.MeterFromHPEnd = iMetersFromHPEnd;

                // Hashtable.Add throws on a repeated road map id, which ends the read with an
                // exception.
                htRoadIdToHPData.Add(iRoadMapId, hpData);
                
                // The three parts are joined with a separator character and all spaces are
                // removed, so "12 A" and "12A" give the same key. The lookup builds its key the
                // same way.
                string strMuniRoadHP = strMunicipalityCode + "\x0B" + strRoadNumber + "\x0B" + strHPNumber;
                strMuniRoadHP = strMuniRoadHP.Replace(" ", "");

                if (htRoadAndHPToHPDatas[strMuniRoadHP] != null)
                {
                    List<HPData> lstHPData = (List<HPData>)htRoadAndHPToHPDatas[strMuniRoadHP];
                    lstHPData.Add(hpData);
                }
                else
                {
                    List<HPData> lstHPData = new List<HPData>();
                    lstHPData.Add(hpData);
                    htRoadAndHPToHPDatas.Add(strMuniRoadHP, lstHPData);
                }
            }
            bInitialized = true;
            return true;
        }

        public HPData GetHPData(int iRoadMapId)
        {
            // A Hashtable returns null for a missing key, so an unknown id yields null.
            if (htRoadIdToHPData[iRoadMapId] != null)
            {
                return (HPData) htRoadIdToHPData[iRoadMapId];
            }
            return null;
        }

        /// <summary>
        /// Collects every entry under the key whose range covers iHPMeters. Each range includes its
        /// start and excludes its end in either direction: for start 100 and end 200, 150 matches
        /// and 200 does not; for start 200 and end 100, 200 matches and 100 does not. An entry
        /// whose start equals its end never matches.
        /// </summary>
        public List<HPData> GetHPData(string strMunicipalityCode, string strRoadNumber, string strHPNumber, int iHPMeters)
        {
            List<HPData> roadIds = new List<HPData>();
            string strMuniRoadHP = strMunicipalityCode + "\x0B" + strRoadNumber + "\x0B" + strHPNumber;
            strMuniRoadHP = strMuniRoadHP.Replace(" ", "");

            if (htRoadAndHPToHPDatas[strMuniRoadHP] != null)
            {
                foreach (HPData hpData in (List<HPData>)htRoadAndHPToHPDatas[strMuniRoadHP])
                {
                    // Forward : start <= value < end
                    // Backward : start > value >= end
                    if ((hpData.MeterFromHPStart <= iHPMeters && iHPMeters < hpData.MeterFromHPEnd) ||
                        (hpData.MeterFromHPEnd < iHPMeters && iHPMeters <= hpData.MeterFromHPStart))
                    {
                        roadIds.Add(hpData);
                    }
                }
            }

            // Returns null rather than an empty list when the key is unknown or nothing matches.
            if (roadIds.Count != 0)
            {
                return roadIds;
            }

            return null;
        }

        public bool IsInitialized
        {
            get { return bInitialized; }
        }

        public static int DistanceFromHP(float fRoadLength, HPData hpData, double dfDistanceFromFirstNode)
        {
            if (fRoadLength <= 0)
            {
                throw new ArgumentException("Can't calculate distance from HP. Invalid Road length");
            }

            if (hpData == null)
            {
                throw new ArgumentException("Can't calculate distance from HP. Invalid hpData");
            }

            // Example: start 100, end 300, road length 50 and 10 from the first node give 100 +
            // round(0.2 × 200) = 140. With start 300 and end 100 the same position gives 260.
            return hpData.MeterFromHPStart + (int) Math.Round(dfDistanceFromFirstNode/fRoadLength*((double)(hpData.MeterFromHPEnd - hpData.MeterFromHPStart)));
        }
    }
}
