namespace JaldeTor
{
    /// <summary>
    /// Older names of the accumulators; each carries the value of the AccumulatorEnums member
    /// whose title it maps to, because GetAccumulator looks titles up by (int)AccumulatorEnums.
    /// </summary>
    public enum Accumulators
    {
        InNetworkDeductible = 0,
        IndividualInNetworkDeductible = 1,
        OutNetworkDeductible = 2,
        IndividualOutNetworkDeductible = 3,
        FamilyDeductible = 4,
        IndividualDeductible = 5,
        FamilyInNetworkOutOfPocket = 6,
        FamilyOutNetworkOutOfPocket = 7,
        InNetworkFamilyMax = 8,
        OutNetworkFamilyMax = 9
    }
}
