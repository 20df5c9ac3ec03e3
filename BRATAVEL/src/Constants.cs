namespace BRATAVEL
{
    public class Constants
    {
        /// <summary>
        /// Counts the push notifications posted; each one takes the next number.
        /// </summary>
        public static int NOTIFICATION_COUNTER = 0;
    }
}
