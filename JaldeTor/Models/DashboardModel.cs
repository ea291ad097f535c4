/*
 * Models the dashboard response. DashboardRs bundles the member's information, one medical plan
 * and an array of dental plans, and DashboardDTO binds BaseDto to it. CoveredDependent adds
 * selection state with change notification, MedicalPlan adds GetAccumulator to pick an accumulator
 * by enum position, and the other types are plain JSON shapes. Members marked JsonIgnore (Index,
 * IsSelected, IsVisible, ID) are never read from the payload and keep their defaults until code
 * sets them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    /// <summary>
    /// Only IsSelected raises PropertyChanged; the names and birthdate are plain auto-properties,
    /// so changing them notifies no one.
    /// </summary>
    public class CoveredDependent : INotifyPropertyChanged
    {
        private bool _isSelected;

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("birthdate")]
        public DateTimeOffset Birthdate { get; set; }

        /// <summary>
        /// Not bound from JSON; it defaults to 0 until other code sets it.
        /// </summary>
        [JsonIgnore]
        public int Index { get; set; }

        [JsonIgnore]
        public bool IsSelected
        {
            get => _isSelected;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling member's name when the argument is omitted; the
        /// null-conditional invoke makes raising the event with no subscribers a no-op.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class MemberInformation
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("middleInitial")]
        public string MiddleInitial { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("birthdate")]
        public DateTimeOffset Birthdate { get; set; }

        [JsonProperty("homePhone")]
        public string HomePhone { get; set; }

        [JsonProperty("workPhone")]
        public string WorkPhone { get; set; }

        [JsonProperty("mobilePhone")]
        public string MobilePhone { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("hrAbalance")]
        public string HrAbalance { get; set; }

        [JsonProperty("coveredDependents")]
        public CoveredDependent[] CoveredDependents { get; set; }
    }

    public class Copay
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("terms")]
        public string Terms { get; set; }
    }
    public class ContactAddress
    {
        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("address2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }
    }
    public class Accumulator
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Total stays the raw JSON string, while Progress and ProgressPercent are nullable
        /// doubles, so a missing progress value reads as null rather than 0.
        /// </summary>
        [JsonProperty("total")]
        public string Total { get; set; }

        [JsonProperty("progress")]
        public double? Progress { get; set; }

        [JsonProperty("planId")]
        public string PlanId { get; set; }

        [JsonProperty("progressPercent")]
        public double? ProgressPercent { get; set; }

        /// <summary>
        /// Neither IsVisible nor ID comes from JSON; they default to false and 0, and
        /// GetAccumulator sets ID only on a matched entry.
        /// </summary>
        [JsonIgnore]
        public bool IsVisible { get; set; }

        [JsonIgnore]
        public int ID { get; set; }

    }
    public class MedicalPlan
    {
        [JsonProperty("planId")]
        public string PlanId { get; set; }

        [JsonProperty("planName")]
        public string PlanName { get; set; }

        [JsonProperty("memberId")]
        public string MemberId { get; set; }

        [JsonProperty("coverage")]
        public string Coverage { get; set; }

        [JsonProperty("groupNumber")]
        public string GroupNumber { get; set; }

        [JsonProperty("isEligible")]
        public bool IsEligible { get; set; }

        [JsonProperty("effectiveDate")]
        public string EffectiveDate { get; set; }

        [JsonProperty("terminationDate")]
        public string TerminationDate { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("contactAddress")]
        public ContactAddress ContactAddress { get; set; }

        [JsonProperty("accumulators")]
        public List<Accumulator> Accumulators { get; set; }

        [JsonProperty("copayInformation", NullValueHandling = NullValueHandling.Ignore)]
        public CopayInformation CopayInformation { get; set; }

        [JsonProperty("medicareStatus", NullValueHandling = NullValueHandling.Ignore)]
        public string MedicareStatus { get; set; }

        [JsonProperty("disclaimerMedicare", NullValueHandling = NullValueHandling.Ignore)]
        public string DisclaimerMedicare { get; set; }

        /*
         * Convenience method to loop through Accumulators array and returns
         * Defaults to !IsVisible
         */ 
        public Accumulator GetAccumulator(AccumulatorEnums accPos)
        {
            try
            {
                if (Accumulators != null && Accumulators.Any())
                {
                    // The enum's integer value indexes AccumulatorHelpTxtTitle to get the name to
                    // look for. For example, a value of 2 takes entry 2 and matches it by exact
                    // string equality. An out-of-range index throws and lands in the catch below.
                    string accumulatorName = AppConstants.AccumulatorHelpTxtTitle[(int)accPos];
                    // The first match wins when names repeat. An entry with a null Name throws
                    // here, and the catch turns that into the placeholder.
                    var acc = Accumulators.Where(i => i.Name.Equals(accumulatorName)).FirstOrDefault();
                    // Writes the enum position onto the matched object itself, so the same
                    // instance inside Accumulators carries that ID afterwards.
                    if (acc != null) acc.ID = (int)accPos;
                    // A matched entry is returned with its IsVisible untouched; only the
                    // placeholder sets IsVisible explicitly.
                    return (acc != null) ? acc : new Accumulator { IsVisible = false };
                }
                else
                {
                    return new Accumulator { IsVisible = false }; // Convenience object - Nulls test weird
                }
            }
            catch (Exception)
            {
                // Any exception becomes a fresh placeholder, so this method returns an object in
                // every case, never null.
                return new Accumulator { IsVisible = false };  // Convenience object - Nulls test weird
            }
        }
    }

    public class DentalPlan
    {
        [JsonProperty("planId")]
        public string PlanId { get; set; }

        [JsonProperty("planName")]
        public string PlanName { get; set; }

        [JsonProperty("memberId")]
        public string MemberId { get; set; }

        [JsonProperty("coverage")]
        public string Coverage { get; set; }

        [JsonProperty("groupNumber")]
        public string GroupNumber { get; set; }

        [JsonProperty("isEligible")]
        public bool IsEligible { get; set; }

        [JsonProperty("effectiveDate")]
        public string EffectiveDate { get; set; }

        [JsonProperty("terminationDate")]
        public string TerminationDate { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Typed object, unlike MedicalPlan's ContactAddress, so the address is not bound to the
        /// ContactAddress type here.
        /// </summary>
        [JsonProperty("contactAddress")]
        public object ContactAddress { get; set; }

        [JsonProperty("accumulators")]
        public Accumulator[] Accumulators { get; set; }
    }

    public class DashboardRs
    {
        [JsonProperty("memberInformation")]
        public MemberInformation MemberInformation { get; set; }

        [JsonProperty("medicalPlan")]
        public MedicalPlan MedicalPlan { get; set; }

        /// <summary>
        /// An array, so a member can have zero or several dental plans alongside the single
        /// MedicalPlan.
        /// </summary>
        [JsonProperty("dentalPlans")]
        public DentalPlan[] DentalPlans { get; set; }
    }

    public class DashboardDTO : BaseDto<DashboardRs> { }
}
