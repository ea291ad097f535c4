/*
 * Mutable state for claim filtering: plan-type flags, date-range preset flags with their from/to
 * bounds, a filter count, and the claim lists. Everything is a public field or property, with no
 * logic.
 */
using System;
using System.Collections.Generic;

namespace JaldeTor.Models
{
    public class ClaimFilterSettings
    {
        public bool HasBeenInitialized;
        public bool MedicalPlan;
        public bool DentalPlan;
        public bool DateRangeSet;
        public bool ThirtyDaysIsChecked;
        public bool SixtyDaysIsChecked;
        public bool NinetyDaysIsChecked;
        public bool YearToDateIsChecked;
        public bool CustomDateIsChecked;
        /// <summary>
        /// Until a caller sets them, every DateTime field here is DateTime.MinValue, the flags are
        /// false and FilterCount is 0.
        /// </summary>
        public DateTime DateOfServiceFrom;
        public DateTime DateOfServiceTo;
        public DateTime CustomFromDate;
        public DateTime CustomToDate;
        public DateTime FromMinimumDate;
        public DateTime FromMaximumDate;
        public DateTime ToMinimumDate;
        public DateTime ToMaximumDate;
        public int FilterCount;
        /// <summary>
        /// Both claim lists start as separate empty List instances, so they are not null unless
        /// reassigned; CoveredDependents has no initializer and starts null.
        /// </summary>
        public IList<Claim> FilteredClaims { get; set; } = new List<Claim>();
        public IList<Claim> StableClaims { get; set; } = new List<Claim>();
        public CoveredDependent[] CoveredDependents { get; set; }
    }
}
