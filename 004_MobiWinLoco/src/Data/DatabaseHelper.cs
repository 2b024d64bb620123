/*
 * Creates and migrates the app's local SQLite schema through Android's SQLiteOpenHelper. A fresh
 * install builds the Positions table in OnCreate and then replays every migration step from
 * version 1 up to DATABASE_VERSION, so new and upgraded devices end up with the same tables. A
 * database with a lower stored version goes through OnUpgrade instead, which runs the same Upgrade
 * steps inside one transaction. Each step in Upgrade is guarded by the old version, so only steps
 * newer than the stored schema run.
 */
using Android.App;
using Android.Content;
using Android.Database.Sqlite;
using Java.Lang;

namespace MobiWinLoco.Data
{
    public class DatabaseHelper : SQLiteOpenHelper
    {
        public const string DATABASE_NAME = "MobiWinLoco.db3";

        /// <summary>
        /// SQLiteOpenHelper compares this number with the version stored in the file to choose
        /// between OnCreate and OnUpgrade. The last block in Upgrade compares against this constant
        /// rather than a literal, so raising it also moves that block's threshold.
        /// </summary>
        private const int DATABASE_VERSION = 12;

        public DatabaseHelper(Android.Content.Context context) : base(context, DATABASE_NAME, null, DATABASE_VERSION)
        {
        }

        public override void OnCreate(SQLiteDatabase db)
        {
            // Positions is the only table built directly here; every other table, and the later
            // Positions columns, come from Upgrade.
            db.ExecSQL("CREATE TABLE Positions (iId INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, dtTime INTEGER NOT NULL, dfNS REAL NOT NULL, dfEW REAL NOT NULL, dfSpeed REAL, iDirection INTEGER, iStatus INTEGER)");
            // Starting from 1 runs every block in Upgrade in order. For example, the version 2
            // block creates MaterialLoads, and the version 3 block then drops and recreates it.
            Upgrade(db, 1, DATABASE_VERSION);
        }

        public override void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
            // If any ExecSQL in Upgrade throws, SetTransactionSuccessful is skipped and
            // EndTransaction rolls back every step already applied. The exception still propagates
            // to the caller.
            db.BeginTransaction();
            try
            {
                Upgrade(db, oldVersion, newVersion);
                db.SetTransactionSuccessful();
            }
            finally
            {
                db.EndTransaction();
            }
        }

        private void Upgrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
            // Each block applies when the stored version is below its number. Example: upgrading
            // from 8 to 12 skips the blocks up to 8 and runs 9, 10, 11 and 12. The blocks up to
            // version 6 test only oldVersion; from 7 on, a block also requires newVersion to reach
            // its number.
            if (oldVersion < 2)
            {
                // Add table: MaterialLoads
                db.ExecSQL("CREATE TABLE MaterialLoads (iId INTEGER NOT NULL PRIMARY KEY, dtTime INTEGER NOT NULL, dfNS REAL NOT NULL, dfEW REAL NOT NULL, dfAmount REAL, strUnit TEXT, strMaterial TEXT)");
            }

            if (oldVersion < 3)
            {
                // Recreate table: MaterialLoads (because some columns must be nullable)
                db.ExecSQL("DROP TABLE MaterialLoads");
                db.ExecSQL("CREATE TABLE MaterialLoads (iId INTEGER NOT NULL PRIMARY KEY, dtTime INTEGER NOT NULL, dfNS REAL, dfEW REAL, dfAmount REAL, strUnit TEXT, strMaterial TEXT)");
            }

            if (oldVersion < 4)
            {
                // Add column: FixQuality
                db.ExecSQL("ALTER TABLE Positions ADD iFixQuality INTEGER");
            }

            if (oldVersion < 5)
            {
                // Add column: DistanceTravelled
                db.ExecSQL("ALTER TABLE Positions ADD fDistanceTravelled REAL");
            }

            if (oldVersion < 6)
            {
                // Add table: MaterialLoadRequests
                db.ExecSQL("CREATE TABLE MaterialLoadRequests (iId INTEGER NOT NULL PRIMARY KEY, uId TEXT NOT NULL, dtTime INTEGER NOT NULL, dfNS REAL NOT NULL, dfEW REAL NOT NULL, dfAmount REAL, dfMaxLoad REAL, iMaterialId INTEGER, iMaterialProjectId INTEGER)");

                // Add table: FinishMaterialLoadRequests
                db.ExecSQL("CREATE TABLE FinishMaterialLoadRequests (iId INTEGER NOT NULL PRIMARY KEY, uId TEXT NOT NULL, dtTime INTEGER NOT NULL, dfNS REAL NOT NULL, dfEW REAL NOT NULL, iUnloadingType INTEGER)");
            }

            if (oldVersion < 7 && newVersion >= 7)
            {
                // Add columns: MaterialLoadProjectId & DistributorVehicleId & MaterialLoadDepotId
                db.ExecSQL("ALTER TABLE FinishMaterialLoadRequests ADD iDepotId INT");
                db.ExecSQL("ALTER TABLE FinishMaterialLoadRequests ADD iMaterialLoadProjectId INT");
                db.ExecSQL("ALTER TABLE FinishMaterialLoadRequests ADD iDistributorVehicleId INT");
            }

            if (oldVersion < 8 && newVersion >= 8)
            {
                // Add columns: Original position status
                db.ExecSQL("ALTER TABLE Positions ADD iOriginalStatus INTEGER");
            }

            if (oldVersion < 9 && newVersion >= 9)
            {
                // SQLite only lets ALTER TABLE add a NOT NULL column that has a non-null default;
                // existing Positions rows take that default.
                db.ExecSQL("ALTER TABLE Positions ADD strVehicleNumber TEXT NOT NULL DEFAULT ''");
            }

            if(oldVersion < 10 && newVersion >= 10)
            {
                // Add table: MaterialLoggingRequests
                db.ExecSQL("CREATE TABLE MaterialLoggingRequests (iId INTEGER NOT NULL PRIMARY KEY, uId TEXT NOT NULL, dtTime INTEGER NOT NULL, dfNS REAL NOT NULL, dfEW REAL NOT NULL, dfAmount REAL, iMaterialId INTEGER, iMaterialProjectId INTEGER, strRoadNumber TEXT)");
            }

            if(oldVersion < 11 && newVersion >= 11)
            {
                // Add table: ProjectChangeRequests
                db.ExecSQL("CREATE TABLE ProjectChangeRequests (iId INTEGER NOT NULL PRIMARY KEY, iChangeToProjectId INTEGER NOT NULL, dtChangeTime INTEGER NOT NULL, strVehicleNumber TEXT NOT NULL)");
            }

            if(oldVersion < DATABASE_VERSION && newVersion >= DATABASE_VERSION)
            {
                // Add table: LoginCredentials
                db.ExecSQL("CREATE TABLE LoginCredentials (iId INTEGER NOT NULL PRIMARY KEY, dtLastUsedUtc INTEGER NOT NULL, strCustomerCode TEXT NOT NULL, strVehicleNumber TEXT NOT NULL, strVehicleName TEXT, iVehicleId INTEGER NOT NULL, iVehicleStatusNumber INTEGER NOT NULL, iVehicleGroupId INTEGER NOT NULL, iVehicleTypeId INTEGER NOT NULL)");
            }
        }
    }
}
