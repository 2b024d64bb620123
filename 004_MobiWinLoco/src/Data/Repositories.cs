/*
 * Hands out one repository object per local table, each built over the same SQLiteDatabase and
 * logger passed to the constructor.
 */
using CytaRix.Logging;
using Android.Database.Sqlite;
using MobiWinLoco.General.Repositories;

namespace MobiWinLoco.Data
{
	public class Repositories : IRepositories
	{
		#region Private Class Properties

		private SQLiteDatabase database;
		private ILogger Logger { get; set; }

		#endregion

		#region Constructors

		public Repositories(SQLiteDatabase database, ILogger logger)
		{
			this.database = database;
			Logger = logger;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Each getter builds a new repository on every access and caches nothing, so two reads of
		/// Positions give two separate objects working on the same database and logger.
		/// </summary>
		public IPositionsRepository Positions
		{
			get { return new PositionsRepository(database, Logger); }
		}

		public IMaterialLoadRepository MaterialLoads
		{
			get { return new MaterialLoadRepository(database, Logger); }
		}

		public IMaterialLoadRequestRepository MaterialLoadRequests
		{
			get { return new MaterialLoadRequestRepository(database, Logger); }
		}

		public IFinishMaterialLoadRequestRepository FinishMaterialLoadRequests
		{
			get { return new FinishMaterialLoadRequestRepository(database, Logger); }
		}

		public IMaterialLoggingRequestRepository MaterialLoggingRequests
		{
			get { return new MaterialLoggingRequestRepository(database, Logger); }
		}

		public IProjectChangeRequestRepository ProjectChangeRequests
		{
			get { return new ProjectChangeRequestRepository(database, Logger); }
		}

		public ILoginCredentialsRepository LoginCredentials
		{
			get { return new LoginCredentialsRepository(database, Logger); }
		}

		#endregion
	}
}
