/*
 * Tests check that the service library's communication engine syncs users, registers devices and
 * turns failures into typed exceptions, all against a local HTTP API, and that the logger helper
 * forwards to its delegates. The engine and logger keep their settings in static members, so each
 * test sets them up before it runs. Tests must run one at a time because they all change those
 * shared statics.
 */
using System;
using System.Linq;
using System.Net;
using PCLServiceLib;
using PCLServiceLib.Engines;
using Server;
using SyreVik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ServiceLibTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this resets the base URL, the network check
	/// and the error logger before every test.
	/// </summary>
	public ServiceLibTests()
	{
		LibraryConstants.PROJECTSHARPBASEURL = ApiServer.Start();
		CommunicationEngine.ISNETWORKAVAILABLE = () => true;
		PCLLoggerHelper.writeLogError = null;
	}

	/// <summary>Answers every request to the API stand-in's host under /name/ with body, until stopped.</summary>
	internal static HttpListener Serve(string name, string body)
	{
		var listener = new HttpListener();
		// Swapping the "/WebApp/" segment for the given name keeps the host, port and trailing
		// slash, and HttpListener requires a prefix to end in a slash.
		listener.Prefixes.Add(ApiServer.BaseUrl.Replace("/WebApp/", "/" + name + "/"));
		listener.Start();
		System.Threading.Tasks.Task.Run(() => {
			var bytes = System.Text.Encoding.UTF8.GetBytes(body);
			try {
				while (true) {
					// GetContext blocks until a request arrives. Once the listener is stopped it
					// throws, and the catch below ends the loop.
					var response = listener.GetContext().Response;
					response.OutputStream.Write(bytes, 0, bytes.Length);
					response.Close();
				}
			} catch (Exception) {
				// stopped
			}
		});
		return listener;
	}

	[Fact]
	public void UserSyncReturnsTheDataFilesUsersAndLaterOnlyThoseChangedSince()
	{
		var all = CommunicationEngine.GetUsersData("");
		Assert.Equal(new[] { "PDC1001", "PDC1002", "PDC1003" }, all.AllUsers.Select(u => u.BarCode));
		Assert.Equal("Chen", all.AllUsers[2].FirstName);
		Assert.Equal(3, all.AllUsers[2].Id);
		// With an empty since-date, the returned sync time should be about the current time.
		Assert.True((DateTime.Now - BRATAVEL.Util.Utility.ConvertStringToDate(all.LastSyncedDateTime)).TotalMinutes < 1);

		var later = CommunicationEngine.GetUsersData("12/01/2026 00:00:00");
		// Passing a since-date narrows the result to users changed after it, which here is only Id
		// 3.
		Assert.Equal(new[] { 3 }, later.AllUsers.Select(u => u.Id));
	}

	[Fact]
	public void DeviceRegistrationAnswersTrueAndTheApiHoldsTheDevice()
	{
		Assert.True(CommunicationEngine.RegisterOrUpdateDeviceToken("dev-1", "token-1", "ANDROID", "p7"));
		Assert.Equal(new[] { "token-1", "ANDROID", "p7" }, ApiServer.Devices["dev-1"]);
	}

	[Fact]
	public void OfflineThrowsConnectivityExceptionWithoutARequest()
	{
		CommunicationEngine.ISNETWORKAVAILABLE = () => false;
		int before = ApiServer.Requests.Count;
		Assert.Throws<ConnectivityException>(() => CommunicationEngine.GetUsersData(""));
		Assert.Throws<ConnectivityException>(() => CommunicationEngine.RegisterOrUpdateDeviceToken("d", "t", "ANDROID"));
		// An unchanged request count shows the offline check throws before anything is sent.
		Assert.Equal(before, ApiServer.Requests.Count);
	}

	[Fact]
	public void EmptyListBodyAndUnmappedStatusAreLoggedThenInternalCommunicationException()
	{
		string logged = null;
		PCLLoggerHelper.writeLogError = (screen, method, ex) => { logged = ex.Message; return true; };
		var listener = Serve("Empty", "[]");
		LibraryConstants.PROJECTSHARPBASEURL = listener.Prefixes.Single();
		// A successful response whose body is an empty list is logged as NotFound and then raised
		// as an internal communication error.
		Assert.Throws<InternalCommunicationException>(() => CommunicationEngine.GetUsersData(""));
		Assert.StartsWith("NotFound", logged);
		listener.Stop();

		logged = null;
		// A path the API does not serve gives the same logged message and exception for device
		// registration.
		LibraryConstants.PROJECTSHARPBASEURL = ApiServer.BaseUrl + "missing/";
		Assert.Throws<InternalCommunicationException>(() => CommunicationEngine.RegisterOrUpdateDeviceToken("d", "t", "ANDROID"));
		Assert.StartsWith("NotFound", logged);

		PCLLoggerHelper.writeLogError = null;
		// With no error logger set, the failure path throws because nothing can log it.
		Assert.Throws<LoggerInstanceNullReferenceException>(() => CommunicationEngine.GetUsersData(""));
	}

	[Fact]
	public void GetExceptionMapsEachServerCode()
	{
		Assert.Throws<BlockedException>(() => RESTEngine.GetException((HttpStatusCode)5));
		Assert.Throws<BadRequestException>(() => RESTEngine.GetException((HttpStatusCode)2));
		Assert.Throws<InvalidAnswer>(() => RESTEngine.GetException((HttpStatusCode)4));
		var registration = Assert.Throws<DeviceRegistrationException>(() => RESTEngine.GetException((HttpStatusCode)3));
		Assert.Equal(LibraryConstants.DeviceRegistrationMsg, registration.Message);
		Assert.Throws<NoDataFoundException>(() => RESTEngine.GetException((HttpStatusCode)1));
		// Codes 1 and 10 both map to NoDataFoundException.
		Assert.Throws<NoDataFoundException>(() => RESTEngine.GetException((HttpStatusCode)10));
		Assert.Throws<UserAlreadyExistException>(() => RESTEngine.GetException((HttpStatusCode)11));
		// Code 18 ends up as the general internal communication error.
		Assert.Throws<InternalCommunicationException>(() => RESTEngine.GetException((HttpStatusCode)18));
	}

	[Fact]
	public void LoggerHelperForwardsToItsDelegatesAndThrowsWhenUnset()
	{
		PCLLoggerHelper.writeCommentLogger = (screen, method, message) => message == "hello";
		PCLLoggerHelper.generateHMAC = password => "hmac:" + password;
		// Comment returns whatever the delegate returns, which is true here because the message is
		// "hello".
		Assert.True(PCLLoggerHelper.Comment("s", "m", "hello"));
		Assert.Equal("hmac:secret", PCLLoggerHelper.CreateHMAC("secret"));

		PCLLoggerHelper.writeCommentLogger = null;
		PCLLoggerHelper.generateHMAC = null;
		Assert.Throws<LoggerInstanceNullReferenceException>(() => PCLLoggerHelper.Comment());
		Assert.Throws<HMACInstanceNullReferenceException>(() => PCLLoggerHelper.CreateHMAC("secret"));
	}
}
