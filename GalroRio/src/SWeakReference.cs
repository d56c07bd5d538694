/*
 * Wraps a WeakReference with the target's Type and its creation time, stored as an offset from the
 * class's static start date, so the type can still be shown after collection. Equality compares
 * current targets by reference, so two collected targets, both null, compare equal.
 */
using System;

namespace GalroRio {
	/// <summary>
	/// Class shall be used instead of weak reference especially in outhputs
	/// </summary>
	public class SWeakReference : IEquatable<SWeakReference> {
		public static DateTime StartDate;
		public WeakReference Reference;
		public TimeSpan StartOffset;
		public Type TargetType;

		static SWeakReference() {
			StartDate = DateTime.UtcNow;
		}

		/// <summary>
		/// iTarget must not be null, because GetType is called on it.
		/// </summary>
		public SWeakReference(object iTarget) {
			this.Reference = new WeakReference(iTarget);
			this.StartOffset = DateTime.UtcNow.Subtract(StartDate);
			this.TargetType = iTarget.GetType();
		}

		public override string ToString() {
			string loRetVal;
			if (Reference.IsAlive) {
				loRetVal = "alive";
			}
			else {
				loRetVal = "dead ";
			}
			return loRetVal + " " + TargetType.Name;
		}

		/// <summary>
		/// Hashes TargetType, which stays fixed while the target itself can be collected.
		/// </summary>
		public override int GetHashCode() {
			return TargetType.GetHashCode();
		}

		public bool Equals(SWeakReference iOther) {
			return Equals(this, iOther);
		}

		public override bool Equals(object iOther) {
			bool loRetVal = false;
			if (iOther is SWeakReference) {
				var loOther = (SWeakReference)iOther;
				loRetVal = this.Equals(loOther);
			}
			else {
				// Against any other object, equality means that object is the current target.
				loRetVal = Reference.Target == iOther;
			}
			return loRetVal;
		}

		public static bool operator ==(SWeakReference iX, SWeakReference iY) {
			return Equals(iX, iY);
		}

		public static bool operator !=(SWeakReference iX, SWeakReference iY) {
			return !Equals(iX, iY);
		}

		private static bool Equals(SWeakReference iX, SWeakReference iY) {
			bool loRetVal = false;
			// Two nulls are equal; one null and one instance are not.
			if (ReferenceEquals(iX, null) && ReferenceEquals(iY, null)) {
				loRetVal = true;
			}
			else if (!ReferenceEquals(iX, null) && !ReferenceEquals(iY, null)) {
				loRetVal = iX.Reference.Target == iY.Reference.Target;
			}
			return loRetVal;
		}
	}
}
