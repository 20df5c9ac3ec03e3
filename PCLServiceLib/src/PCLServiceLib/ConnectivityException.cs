/*
 * CommunicationEngine throws this before any request when the host's ISNETWORKAVAILABLE check
 * returns false.
 */
using System;
namespace PCLServiceLib
{
	public class ConnectivityException:ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectivityException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="innerException">Inner exception.</param>
		public ConnectivityException (string message, Exception innerException):base(message, innerException)
		{
		}

		/// <summary>
		/// With no inner exception given, null is passed on as the inner exception.
		/// </summary>
		public ConnectivityException(string message):base(message, null)
		{
		}
	}
}
