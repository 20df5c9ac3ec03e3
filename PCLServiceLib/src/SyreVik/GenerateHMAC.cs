/*
 * Signature of the host routine that PCLLoggerHelper.CreateHMAC calls to hash a password.
 */
namespace SyreVik
{
	public delegate string GenerateHMAC (string password);
}
