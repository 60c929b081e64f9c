/*
 * Queues incoming GUI data for subclasses to process, and sends responses through an event with a
 * fallback. MessageArrived enqueues the data. OnProcessCommand logs it, lets the base handle it,
 * and calls OnProcessMessage only if it is still unhandled. Send raises ProcessResponse and then
 * calls SendResponseImplement if no handler marked it handled.
 */
using System;
using FenraNo;
using FenraNo.Base;
using FenraNo.Diagnostics;
using VelleVan;

namespace SiCommonGUI.Controls
{
	public abstract class SiCControlManagerBase<TKey, TGuiData, TResponseData> : SiCCommandQueue<TGuiData>
	{
		/// <summary>
		/// Key filter for Debug; a null value lets every key through, otherwise MatchKey decides.
		/// </summary>
		TKey logFilterKey;

		protected abstract void OnProcessMessage(TGuiData data);

		protected abstract TKey ParseKey(string keyStr);

		protected abstract bool MatchKey(TKey logFilterKey, TKey key);

		protected abstract TKey GetKeyOf(TGuiData data);

		protected void MessageArrived(TGuiData data)
		{
			Enqueue(data);
		}

		protected override void OnProcessCommand(SiCHandledEventArgs<TGuiData> args)
		{
			if (LogLevel > 0)
			{
				Debug(GetKeyOf(args.Data), "{0}", args.Data);
			}

			// The base handling runs first; OnProcessMessage is only the fallback when
			// args.Handled is still false afterwards.
			base.OnProcessCommand(args);
			if (!args.Handled)
			{
				OnProcessMessage(args.Data);
			}
		}

		#region Response registration

		public event EventHandler<SiCHandledEventArgs<TResponseData>> ProcessResponse;


		/// <summary>
		/// Generate OnSendResponse event.
		/// </summary>
		/// <param name="data"></param>
		public void Send(TResponseData data)
		{
			OnSendResponse(new SiCHandledEventArgs<TResponseData>(data));
		}

		protected virtual void OnSendResponse(SiCHandledEventArgs<TResponseData> args)
		{
			if (ProcessResponse != null)
			{
				ProcessResponse(this, args);
			}

			if (!args.Handled)
			{
				SendResponseImplement(args);
			}
		}

		protected virtual void SendResponseImplement(SiCHandledEventArgs<TResponseData> args)
		{
		}

		#endregion

		#region Logging options
		internal int LogLevel { get; private set; }

		internal void Debug(TKey key, string format, params object[] args)
		{
			if (SiCLogger.IsDevelopmentLoggingEnabled &&
				 (logFilterKey == null || MatchKey(logFilterKey, key)))
			{
				SiCDebugHelper.DebugWithSource(new SiCCallSiteInfo(), GetType().Name, format, args);
			}
		}

		protected void LuaSetLoggingOptionsInternal(object sender, SiCAPILuaEventArgs args)
		{
			int count = args.Parameters.Count;
			// Takes up to two arguments: a level, given as a number or a name, and a key filter
			// string.
			if (count > 2)
				throw new SiCLuaException("Wrong numbers of arguments (1 or 2).");

			object param = count == 0 ? null : args.Parameters[0];
			if (param != null)
			{
				if (param is double)
				{
					// The Lua number is truncated toward zero, so 1.7 becomes level 1; values
					// above 2 throw.
					int v = (int)(double)param;
					if (v < 0)
					{
						LogLevel = 0;
					}
					else if (v > 2)
						throw new SiCLuaException("Argument 1 is out of Range (0 - 2) " + v + ".");
					LogLevel = v;
				}
				else if (param is string)
				{
					// Names match case-insensitively: none or n gives 0, message, msg or m gives
					// 1, items, item or i gives 2; any other name throws.
					switch (((string)param).ToLower())
					{
						case "none":
						case "n":
							LogLevel = 0;
							break;
						case "message":
						case "msg":
						case "m":
							LogLevel = 1;
							break;
						case "items":
						case "item":
						case "i":
							LogLevel = 2;
							break;
						default:
							throw new SiCLuaException($"Option {param} is unknown");
					}
				}
			}

			param = count == 1 ? null : args.Parameters[1];
			if (param != null)
			{
				var s = param as string;
				if (s != null)
				{
					// An empty string clears the filter, so all keys are logged again.
					if (s == string.Empty)
					{
						logFilterKey = default(TKey);
					}
					else
					{
						logFilterKey = ParseKey(s);
					}
				}
				else throw new SiCLuaException($"Argument 2 is not a MenuKey ({param})");
			}
		}

		#endregion

	}
}
