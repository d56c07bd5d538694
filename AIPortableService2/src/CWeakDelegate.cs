using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AIPortableService2
{
	/// <summary>
	/// Класс описывает слабую ссылку на делегат.
	/// </summary>
	public class CWeakDelegate
	{
		#region Class variables

		/// <summary>
		/// Exactly one of the two fields is set. The weak one holds instance delegates, and the
		/// strong one holds static delegates or null.
		/// </summary>
		readonly WeakReference mclsWeakReference;

		readonly Delegate mclsStrongReference;

		/// <summary>
		/// Keeps each weakly held instance delegate alive for as long as its target object is alive.
		/// </summary>
		static readonly ConditionalWeakTable<object, List<Delegate>> mclsOwnerDelegates = new ConditionalWeakTable<object, List<Delegate>>();

		#endregion

		#region Class properties

		/// <summary>
		/// Возвращает делегат, для которого создана слабая ссылка.
		/// Возвращаемый результат может оказаться null, если делегат уже собран сборщиком мусора.
		/// </summary>
		public Delegate Delegate
		{
			get 
			{ 
				Delegate ddlgResult;

				if (mclsWeakReference != null)
				{
					// This returns null once the collector has reclaimed the delegate.
					ddlgResult = mclsWeakReference.Target as Delegate;
				}
				else
				{
					ddlgResult = mclsStrongReference;
				}

				return ddlgResult; 
			}
		} 
		#endregion

		#region Class functions

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="iAction">Делегат, для которого создается слабая ссылка.</param>
		public CWeakDelegate(Delegate iAction)
		{
			// A static method has no owner object to keep alive, so the delegate is held strongly.
			// Holding it weakly would let the delegate be collected while still in use.
			if (iAction == null || iAction.Method.IsStatic)
			{
				mclsWeakReference = null;
				mclsStrongReference = iAction;
			}
			else
			{
				mclsWeakReference = new WeakReference(iAction);
				mclsStrongReference = null;

				if (iAction.Target != null)
				{
					List<Delegate> lstDelegates = mclsOwnerDelegates.GetOrCreateValue(iAction.Target);
					lock (lstDelegates)
					{
						lstDelegates.Add(iAction);
					}
				}
			}
		}


		/// <summary>
		/// Программное определение сравнения.
		/// </summary>
		/// <param name="iOther">Сравниваемое значение.</param>
		/// <returns>true или false.</returns>
		public override bool Equals(object iOther)
		{
			bool blnResult = true;
			// == для CWeakDelegate без преобразования вызовет рекурсию. 
			// Нужно использовать ReferenceEquals чтобы избежать переопределения
			if (!ReferenceEquals(this, iOther))
			{
				if (!(iOther is CWeakDelegate))
				{
					blnResult = false;
				}
				else
				{
					// This passes the static two-argument Equals overload, not this instance
					// method.
					blnResult = CComparer.Equals(this, (CWeakDelegate)iOther, Equals);
				}
			}

			return blnResult;
		}

		/// <summary>
		/// Оператор сравнения.
		/// </summary>
		/// <param name="iX">Первое значение.</param>
		/// <param name="iY">Второе значение.</param>
		/// <returns>true или false.</returns>
		public static bool Equals(CWeakDelegate iX, CWeakDelegate iY)
		{
			bool blnResult = true;

			// Two wrappers whose delegates have both been collected have equal targets (both
			// null), so they compare equal.
			Delegate dlgXTarget = iX.mclsWeakReference != null ? (Delegate)iX.mclsWeakReference.Target : null;
			Delegate dlgYTarget = iY.mclsWeakReference != null ? (Delegate)iY.mclsWeakReference.Target : null;

			blnResult = blnResult && CComparer.Equals(iX.mclsStrongReference, iY.mclsStrongReference, (iXValue, iYValue) => iXValue == iYValue);
			blnResult = blnResult && CComparer.Equals(dlgXTarget, dlgYTarget, (iXValue, iYValue) => iXValue == iYValue);


			return blnResult;
		}


		/// <summary>
		/// Программное определение хеш кода.
		/// </summary>
		/// <returns>Хеш код.</returns>
		public override int GetHashCode()
		{
			int intResult1 = 0;
			int intResult2 = 0;

			object objTarget = mclsWeakReference != null ? mclsWeakReference.Target : null;

			if (objTarget != null)
			{
				intResult1 = objTarget.GetHashCode();
			}

			if (mclsStrongReference != null)
			{
				intResult2 = mclsStrongReference.GetHashCode();
			}


			// The weak target's hash is multiplied by 33 and combined with XOR with the strong
			// delegate's hash. For example, 2 and 7 give (66)^7 = 69. The result changes after the
			// target is collected.
			return ((intResult1 << 5) + intResult1) ^ intResult2;
		}

		/// <summary>
		/// Оператор сравнения ==.
		/// </summary>
		/// <param name="iX">Первое значение.</param>
		/// <param name="iY">Второе значение.</param>
		/// <returns>true или false.</returns>
		public static bool operator ==(CWeakDelegate iX, CWeakDelegate iY)
		{
			// Both operators go through CComparer instead of ==, because using == here would call
			// this operator again.
			bool blnResult = CComparer.Equals(iX, iY, Equals);

			return blnResult;
		}

		/// <summary>
		/// Оператор сравнения !=.
		/// </summary>
		/// <param name="iX">Первое значение.</param>
		/// <param name="iY">Второе значение.</param>
		/// <returns>true или false.</returns>
		public static bool operator !=(CWeakDelegate iX, CWeakDelegate iY)
		{
			bool blnResult = CComparer.Equals(iX, iY, Equals);

			return !blnResult;
		}
		#endregion
	}
}
