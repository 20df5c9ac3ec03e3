/*
 * Stand-in for the push client library that the app's PushService builds on, with the push service
 * behind it. The app names these types with no using, as the library's sources stood in its own
 * namespace. Register gets this device a registration id for the senders (the same id each time)
 * and delivers it as the REGISTRATION broadcast; the receiver base hands each intent to a new
 * service of its type, which calls OnRegistered, OnUnRegistered, OnMessage, OnRecoverableError or
 * OnError. A message from the server arrives as the RECEIVE broadcast with the extra "message".
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Android;
using Android.App;
using Android.Content;

namespace BRATAVEL
{
	public static class PushClient
	{
		public const string Registration = "com.google.android.c2dm.intent.REGISTRATION";
		public const string Receive = "com.google.android.c2dm.intent.RECEIVE";

		/// <summary>Checks that the device has the push service; this device has it.</summary>
		public static void CheckDevice(Context context)
		{
		}

		public static void Register(Context context, params string[] senderIds)
		{
			var intent = new Intent(Registration);
			if (!Device.Online)
				intent.PutExtra("error", "SERVICE_NOT_AVAILABLE");
			else {
				var hash = SHA256.HashData(Encoding.UTF8.GetBytes(Device.AndroidId + ":" + string.Join(",", senderIds)));
				intent.PutExtra("registration_id", "APA91" + Convert.ToHexString(hash));
			}
			context.SendBroadcast(intent);
		}
	}

	public abstract class PushHandlerBroadcastReceiverBase<T> : BroadcastReceiver where T : PushHandlerServiceBase, new()
	{
		public override void OnReceive(Context context, Intent intent)
		{
			new T().Handle(context, intent);
		}
	}

	public abstract class PushHandlerServiceBase : Service
	{
		protected PushHandlerServiceBase(params string[] senderIds)
		{
			SenderIds = senderIds;
		}

		public string[] SenderIds { get; private set; }

		internal void Handle(Context context, Intent intent)
		{
			string error = intent.GetStringExtra("error");
			if (intent.Action == PushClient.Receive)
				OnMessage(context, intent);
			else if (error == "SERVICE_NOT_AVAILABLE")
				OnRecoverableError(context, error);
			else if (error != null)
				OnError(context, error);
			else if (intent.GetStringExtra("unregistered") != null)
				OnUnRegistered(context, intent.GetStringExtra("unregistered"));
			else if (intent.GetStringExtra("registration_id") != null)
				OnRegistered(context, intent.GetStringExtra("registration_id"));
		}

		protected abstract void OnRegistered(Context context, string registrationId);
		protected abstract void OnUnRegistered(Context context, string registrationId);
		protected abstract void OnMessage(Context context, Intent intent);
		protected abstract void OnError(Context context, string errorId);

		/// <summary>Answers whether to try again later.</summary>
		protected virtual bool OnRecoverableError(Context context, string errorId)
		{
			return true;
		}
	}
}
