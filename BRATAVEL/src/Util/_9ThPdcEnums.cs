/*
 * Declares an empty internal class that has only a public parameterless constructor.
 */
using Android.Content;
using Android.Graphics;

using Android.Widget;
using Android.OS;
using Android.App;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using BRATAVEL;
using Android.Util;
using Android.Net;

namespace BRATAVEL.Util
{
    class _9ThPdcEnums
    {
        public _9ThPdcEnums()
        {

        }
    }
}
