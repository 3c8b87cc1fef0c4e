// Stands in for the Chopin server's FTP store, which the client reaches as ftp.sheet-sharing.example
// (uploads) and ftp.sheetexchange.example (downloads): hands on to FubarDev.FtpServer, serving a folder
// of this machine.
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using FubarDev.FtpServer;
using FubarDev.FtpServer.AccountManagement;
using FubarDev.FtpServer.FileSystem.DotNet;
using Microsoft.Extensions.DependencyInjection;

namespace Chopin.Server
{
	/// <summary>
	/// The FTP store: uploads, downloads from an offset (REST), deletes and lists with sizes.
	/// </summary>
	public class FtpStore : IMembershipProvider
	{
		public static void Start(string folder, string address, int port)
		{
			ServiceCollection services = new ServiceCollection();
			services.Configure<DotNetFileSystemOptions>(o => o.RootPath = folder);
			services.Configure<FtpServerOptions>(o => { o.ServerAddress = address; o.Port = port; });
			services.AddFtpServer(builder => builder.UseDotNetFileSystem());
			services.AddSingleton<IMembershipProvider, FtpStore>();
			services.BuildServiceProvider().GetRequiredService<IFtpServerHost>().StartAsync(CancellationToken.None).Wait();
		}

		/// <summary>
		/// Accepts the login the client sends, whatever it is.
		/// </summary>
		public Task<MemberValidationResult> ValidateUserAsync(string username, string password)
		{
			ClaimsPrincipal user = new ClaimsPrincipal(new ClaimsIdentity(new[] {new Claim(ClaimsIdentity.DefaultNameClaimType, username)}, "ftp"));
			return Task.FromResult(new MemberValidationResult(MemberValidationStatus.AuthenticatedUser, user));
		}
	}
}
