/*
 * RESTEngine.GetException throws this for status 18 and for every status code it does not map to a
 * more specific exception.
 */
using System;
namespace PCLServiceLib
{
	public class InternalCommunicationException:ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InternalCommunicationException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="innerException">Inner exception.</param>
		public InternalCommunicationException (string message, Exception innerException):base(message, innerException)
		{
		}

		/// <summary>
		/// Passes null on as the inner exception.
		/// </summary>
		public InternalCommunicationException(string message):base(message, null)
		{
		}
	}
}
