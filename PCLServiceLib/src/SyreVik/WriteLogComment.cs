/*
 * Signature of the host routine that PCLLoggerHelper.Comment forwards comment entries to.
 */
namespace SyreVik
{
	public delegate bool WriteLogComment (string screenName, string methodName, string message);
}
