/*
 * Holds the locomotive settings: up to six configurable buttons with optional material lists, plus
 * position-logging thresholds, batching intervals and project-change settings, all read from and
 * written to XML by XmlSerializer. SettingsFromConfigFile deserializes a file and then calls
 * AddOrginalStatusesFromButtons to fill MapStatusNumbersToOriginalStatus. That map is excluded
 * from XML, so each load starts with only the constructor's default entry. SettingsFromConfig
 * reads a string the same way but leaves the map at that entry. Both readers use
 * SafeReaderSettings and return null on any failure, and SaveToFile writes the object back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Android.Content;
using CytaRix.Logging;
using FenreTor.Apps.PlatformHandler;
using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.Data
{
    [XmlType("MobiWinLocoSettings")]
    public class MobiWinLocoSettings
    {
        /// <summary>
        /// One configurable button. Status is the number the UI uses, and OriginalStatus is the
        /// value that number maps to through MapStatusNumbersToOriginalStatus.
        /// </summary>
        public class Button
        {
            public string Text { get; set; }
            public int Status { get; set; }
            public bool Momental { get; set; }
            public bool MaterialLoad { get; set; }
            public bool MaterialLoadExtended { get; set; }
            public bool MaterialLogging { get; set; }
            public List<ButtonMaterial> Materials { get; set; }
            public List<LoggingMaterial> MaterialsForLogging { get; set; }
            public int? OriginalStatus { get; set; }
            /// <summary>
            /// Copies only the text, status, momentary flag and original status from the service's
            /// LocoButton. The material flags stay false and both material lists stay null.
            /// </summary>
            public static Button FromLocoButton(global::FenreTor.AppService.PositionServiceConsumer.LocoButton locoButton)
            {
                return new Button()
                {
                    Text = locoButton.Text,
                    Status = locoButton.Status,
                    Momental = locoButton.Momental,
                    OriginalStatus = locoButton.OriginalStatus
                };
            }
        }

        /// <summary>
        /// MaterialValue is what the select dialogs read from the chosen item.
        /// NewMaterialSelectDialog requires it to parse as an integer load type id.
        /// </summary>
        public class ButtonMaterial
        {
            public string DisplayValue { get; set; }
            public string MaterialValue { get; set; }
        }

        public class LoggingMaterial
        {
            public int MaterialLoadLoadTypeId { get; set; }
            public string DisplayValue { get; set; }
        }

        /// <summary>
        /// These are public fields, which XmlSerializer also handles as elements. Any of the six
        /// may be null when it is absent from the XML, and every helper below checks for that.
        /// </summary>
        public Button Button1;
        public Button Button2;
        public Button Button3;
        public Button Button4;
        public Button Button5;
        public Button Button6;
        public string ServiceUrl { get; set; }
        public double SpeedThreshold { get; set; }
        public int PosLogStrategy { get; set; }
        public int PosLogDistanceThreshold { get; set; }
        public int PosLogStationaryTimeThreshold { get; set; }
        public int PosLogTurnDegreesThreshold { get; set; }
        public double PosLogSpeedVariationThreshold { get; set; }
        public double PosLogAccelerometerThreshold { get; set; }
        public int BatchSendIntervalSeconds { get; set; }
        public int ResendGPSPositionInterval { get; set; }
        public int ForcePositionThreshold { get; set; }
        public int PositionBatchSize { get; set; }
        public bool ProjectChangeEnabled { get; set; }
        public string ComboTransitionInfoBeforeDeadline { get; set; }
        public DateTime? ComboTransitionDeadline { get; set; }
        public string ComboTransitionInfoAfterDeadline { get; set; }
        public int PosLogDebugTimeThreshold { get; set; }

        // When a button is added we need to specify
        // which status the button is binding to in the database.
        // If we only have one loco button we use the '-1' default.
        public const int DefaultStatus = -1;
        // The UI will use status number internally (therefore
        // multiple buttons with the same number can coexist since they
        // override the status number at startup), but we need to be able
        // to map each button to some preset value when this activity is done.
        [XmlIgnore]
        public Dictionary<int, int> MapStatusNumbersToOriginalStatus { get; set; }
        /// <summary>
        /// Computed on each read, and true when any non-null button has the flag. XmlSerializer
        /// skips get-only properties, so neither this flag nor the extended one is stored.
        /// </summary>
        public bool MaterialLoadButtonExist
        {
            get
            {
                return (Button1 != null && Button1.MaterialLoad) ||
                    (Button2 != null && Button2.MaterialLoad) ||
                    (Button3 != null && Button3.MaterialLoad) ||
                    (Button4 != null && Button4.MaterialLoad) ||
                    (Button5 != null && Button5.MaterialLoad) ||
                    (Button6 != null && Button6.MaterialLoad);
            }
        }
        public bool MaterialLoadExtendedButtonExist
        {
            get
            {
                return (Button1 != null && Button1.MaterialLoadExtended) ||
                    (Button2 != null && Button2.MaterialLoadExtended) ||
                    (Button3 != null && Button3.MaterialLoadExtended) ||
                    (Button4 != null && Button4.MaterialLoadExtended) ||
                    (Button5 != null && Button5.MaterialLoadExtended) ||
                    (Button6 != null && Button6.MaterialLoadExtended);
            }
        }
        /// <summary>
        /// XmlSerializer runs this constructor before applying the XML, so a setting missing from a
        /// file keeps the value set here. For example, a file without PositionBatchSize still
        /// yields 500.
        /// </summary>
        public MobiWinLocoSettings()
        {
            SpeedThreshold = 2;
            // Positionlog default values:
            PosLogStrategy = 1;
            PosLogDistanceThreshold = 250;
            PosLogStationaryTimeThreshold = 300;
            PosLogTurnDegreesThreshold = 30;
            PosLogSpeedVariationThreshold = 20;
            PosLogAccelerometerThreshold = 1;
            BatchSendIntervalSeconds = 315;
            ResendGPSPositionInterval = 30;
            ForcePositionThreshold = 300;
            PositionBatchSize = 500;
            ProjectChangeEnabled = false;
            // XmlSerializer cannot handle a Dictionary, hence XmlIgnore. After deserialization
            // this seed, DefaultStatus mapped to 0, is the only entry until
            // AddOrginalStatusesFromButtons runs.
            MapStatusNumbersToOriginalStatus = new Dictionary<int, int>();
            MapStatusNumbersToOriginalStatus.Add(DefaultStatus, 0);
            PosLogDebugTimeThreshold = 2;
        }
        /// <summary>
        /// Walks Button1 to Button6 in order, so when Status numbers repeat, the lower-numbered
        /// button's OriginalStatus wins.
        /// </summary>
        public void AddOrginalStatusesFromButtons()
        {
            AddOriginalStatusFromButton(this.Button1);
            AddOriginalStatusFromButton(this.Button2);
            AddOriginalStatusFromButton(this.Button3);
            AddOriginalStatusFromButton(this.Button4);
            AddOriginalStatusFromButton(this.Button5);
            AddOriginalStatusFromButton(this.Button6);
        }
        /// <summary>
        /// Adds Status → OriginalStatus only when the button is non-null, has an OriginalStatus,
        /// and its Status is not yet a key; existing keys are never replaced. Example: Button1
        /// {Status 3, Original 7} and Button2 {Status 3, Original 9} leave the map at {-1: 0, 3:
        /// 7}. A button with Status -1 keeps the seeded 0.
        /// </summary>
        public void AddOriginalStatusFromButton(Button button)
        {
            if (button != null)
            {
                if ((button.OriginalStatus != null))
                {
                    if (!MapStatusNumbersToOriginalStatus.ContainsKey(button.Status))
                    {
                        MapStatusNumbersToOriginalStatus.Add(button.Status, button.OriginalStatus.Value);
                    }
                }
            }
        }
        #region Serialization
        /// <summary>
        /// A DOCTYPE makes the reader throw instead of processing a DTD, and with no resolver no
        /// external resource is fetched. The throw lands in the callers' catch blocks.
        /// </summary>
        internal static XmlReaderSettings SafeReaderSettings()
        {
            return new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null
            };
        }
        /// <summary>
        /// A null string or malformed XML returns null. Unlike SettingsFromConfigFile, this does
        /// not call AddOrginalStatusesFromButtons.
        /// </summary>
        public static MobiWinLocoSettings SettingsFromConfig(string settings)
        {
            try
            {
                using (TextReader reader = new StringReader(settings))
                using (XmlReader xmlReader = XmlReader.Create(reader, SafeReaderSettings()))
                {
                    var serializer = new XmlSerializer(typeof(MobiWinLocoSettings));
                    var deserialized = (MobiWinLocoSettings)serializer.Deserialize(xmlReader);
                    reader.Close();
                    return deserialized;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null when the file is missing. If the file exists but cannot be read or
        /// deserialized, it is deleted before null is returned, so the next call finds no file.
        /// </summary>
        public static MobiWinLocoSettings SettingsFromConfigFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    // The final true lets a byte order mark choose the encoding; otherwise UTF-8
                    // is used.
                    using (var fs = new StreamReader(filePath, Encoding.UTF8, true))
                    using (XmlReader xmlReader = XmlReader.Create(fs, SafeReaderSettings()))
                    {
                        var serializer = new XmlSerializer(typeof(MobiWinLocoSettings));
                        var deserialized = (MobiWinLocoSettings)serializer.Deserialize(xmlReader);
                        deserialized.AddOrginalStatusesFromButtons();
                        fs.Close();
                        return deserialized;
                    }
                }
                catch (Exception)
                {
                    File.Delete(filePath);
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// File.Delete does nothing when the file is absent. The ignored status map and the
        /// computed flags are not written, and exceptions here reach the caller.
        /// </summary>
        public void SaveToFile(string filePath)
        {
            File.Delete(filePath);
            var serializer = new XmlSerializer(typeof(MobiWinLocoSettings));
            TextWriter writer = new StreamWriter(filePath, false, Encoding.UTF8);
            serializer.Serialize(writer, this);
            writer.Close();
        }
        #endregion
    }
}
