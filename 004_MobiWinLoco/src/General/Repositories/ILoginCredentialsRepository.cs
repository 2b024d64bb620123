/*
 * Saved vehicle logins: insert or update one, list them all, or find one by customer code and
 * vehicle number.
 */
using System.Collections.Generic;
using MobiWinLoco.General.Models;

namespace MobiWinLoco.General.Repositories
{
	public interface ILoginCredentialsRepository
	{
		bool InsertOrUpdate(LoginCredentialsModel loginCredentials);
		List<LoginCredentialsModel> GetLoginCredentials();
		LoginCredentialsModel GetLoginCredentials(string customerCode, string vehicleNumber);
	}
}
