/*
 * Names the deductible and out-of-pocket maximum figures, split by family or individual and by
 * network.
 */
namespace JaldeTor.Models
{
    public enum AccumulatorEnums
    {
        /// <summary>
        /// Values are implicit and start at 0, so reordering the list changes the stored numbers.
        /// </summary>
        FamilyInNetworkDeductible,
        IndividualInNetworkDeductible,
        FamilyOutOfNetworkDeductible,
        IndividualOutOfNetworkDeductible,
        FamilyDeductible,
        IndividualDeductible,
        IndividualInNetworkOutOfPocketMaximum,
        IndividualOutOfNetworkOutOfPocketMaximum,
        FamilyInNetworkOutOfPocketMaximum,
        FamilyOutOfNetworkOutOfPocketMaximum
    }
}
