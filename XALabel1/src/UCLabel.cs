/*
 * A Xamarin.Forms label that remembers Measure results per width/height constraint pair, using a
 * dictionary for lookup and a queue that holds the same keys in insertion order for eviction.
 * Changes to text, font or line-break properties, or any set of SingleLine, empty both collections
 * together, because earlier sizes may no longer hold. Errors from an attached renderer reach this
 * label's handler and are passed on through CExceptionService. In debug runtime mode the
 * constructor records the creating call stack, which is later reported as an exception parameter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GalroRio;
using AIPortableService2;
using SolneDex;
using Xamarin.Forms;
using SSize = AIPortableService2.SSize;

namespace XALabel1
{
	public class UCLabel : Xamarin.Forms.Label, ILabel, IRendererClient, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod, IExceptionParametersProvider
	{
		#region Контрольная переменная, использующаяся для обеспечения однократного вызова метода Лбработчика событий Label-а 

		/// <summary>
		/// Dispose hands the label to CExceptionService.DisposeProcess only while this flag is
		/// true.
		/// </summary>
		public bool IsInitialized { get { return mblnIsInitialized; } set { mblnIsInitialized = value; } }

		private bool mblnIsInitialized;

		#endregion

		private const int MEASURE_CACHE_ITEM_COUNT_LIMIT = 10;

		#region Передача Исключений по Иерархии

		public event OnErrorOccurredDelegate OnErrorOccurred;

		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			this.OnErrorOccurred(this, iException);
		}

		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return this.OnErrorOccurred;
		}

		void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			this.OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			this.OnErrorOccurred -= iOnErrorOccurredHandler;
		}

		#endregion

		public void Dispose()
		{
			if (this.mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this, null);
			}
		}

		~UCLabel()
		{
			CExceptionService.DestructorProcess(this);
		}

		#region Изменение RenderedHandler-а

		private IExceptionHandle mclsRenderer;

		/// <summary>
		/// A non-null renderer is subscribed and given the current SingleLine value; null detaches
		/// by unsubscribing the renderer stored earlier, so a detach expects a prior attach.
		/// </summary>
		void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
		{
			try
			{
				if (iRenderer != null)
				{
					iRenderer.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
					((ILabelRenderer)iRenderer).SingleLine = this.mblnSingleLine;
				}
				else
				{
					this.mclsRenderer.OnErrorOccurredUnSubscribe(Handler_OnErrorOccurred);
				}

				// Kept so the SingleLine setter can push later changes to the renderer.
				this.mclsRenderer = iRenderer;
			}
			catch (Exception iException)
			{
				throw;
			}
		}

		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			try
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception)
			{
				throw;
			}
		}

		#endregion

		#region IExceptionParametersProvider

		string mstrStackTrace;

		List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
		{
			return new List<SExceptionParameter>()
			{
				new SExceptionParameter("StackTrace", this.mstrStackTrace)
			};
		}

		#endregion

		public UCLabel()
		{
			try
			{
				if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
				{
					this.mstrStackTrace = CExceptionService.CurrentStackStringViewGet();
				}

				this.mdicMeasureCache = new Dictionary<SSize, SizeRequest>();
				this.mclsCacheQueue = new Queue<SSize>();
			}
			catch (Exception iException)
			{
				throw;
			}
		}

		#region Переопределение некоторых свойств

		public new string Text
		{
			get
			{
				try
				{
					return base.Text;
				}
				catch (Exception iException)
				{
					throw;
				}
			}
			set
			{
				try
				{
					// The base setter is reached only when the new text differs, so assigning the
					// same string does nothing here.
					if (CComparer.Equals<string>(base.Text, value) == false)
					{
						base.Text = value;
					}
				}
				catch (Exception iException)
				{
					throw;
				}
			}
		}

		protected override void OnPropertyChanged([CallerMemberName] string iPropertyName = null)
		{
			try
			{
				base.OnPropertyChanged(iPropertyName);

				// Only properties that can change the measured size clear the cache; the
				// dictionary and queue are cleared together so their keys stay matched.
				if (iPropertyName == nameof(this.Text) ||
					iPropertyName == nameof(this.FontSize) ||
					iPropertyName == nameof(this.FontFamily) ||
					iPropertyName == nameof(this.FontAttributes) ||
					iPropertyName == nameof(this.LineBreakMode))
				{
					this.mdicMeasureCache.Clear();
					this.mclsCacheQueue.Clear();
				}
			}
			catch (Exception iException)
			{
				throw;
			}
		}

		#endregion

		/// <summary>
		/// Any assignment clears the cache, even an unchanged value, and is forwarded to the
		/// renderer when one is attached.
		/// </summary>
		public bool SingleLine { get { return mblnSingleLine; } set { mblnSingleLine = value; this.mdicMeasureCache.Clear(); this.mclsCacheQueue.Clear(); if (mclsRenderer != null) { ((ILabelRenderer)mclsRenderer).SingleLine = this.mblnSingleLine; } } }
		bool mblnSingleLine;

		#region ILabel

		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			try
			{
				CXamarinUserControlLogic.FromParentRemove(this);
			}
			catch (Exception iException)
			{
				throw;
			}
		}

		/// <summary>
		/// Caches Measure results for the last MEASURE_CACHE_ITEM_COUNT_LIMIT constraint pairs.
		/// </summary>
		SizeRequest ILabel.OptimizedMeasure(double iWidthConstraint, double iHeightConstraint)
		{
			SizeRequest clsResult = default(SizeRequest);

			try
			{
				var clsKey = new SSize(iWidthConstraint, iHeightConstraint);
				if (this.mdicMeasureCache.TryGetValue(clsKey, out clsResult) == false)
				{
					clsResult = base.Measure(clsKey.Width, clsKey.Height);
					this.mdicMeasureCache.Add(clsKey, clsResult);
					this.mclsCacheQueue.Enqueue(clsKey);
					// After an eleventh distinct pair the count is 11, so the earliest-added key
					// is dequeued and removed, leaving ten. A cache hit does not requeue its key,
					// so eviction follows insertion age rather than last use.
					if (this.mclsCacheQueue.Count > MEASURE_CACHE_ITEM_COUNT_LIMIT)
					{
						var clsKey1 = this.mclsCacheQueue.Dequeue();
						this.mdicMeasureCache.Remove(clsKey1);
					}
				}
			}
			catch (Exception iException)
			{
				throw;
			}

			return clsResult;
		}

		/// <summary>
		/// Every queued key is also a dictionary key, and the reverse holds as well.
		/// </summary>
		private Dictionary<SSize, SizeRequest> mdicMeasureCache;
		private Queue<SSize> mclsCacheQueue;

		#endregion
	}

	public interface ILabelRenderer
	{
		bool SingleLine { set; }
	}
}
