// Stand-in for the victim translation resource classes (Resources.Library.*) whose resource files
// are not part of this tree. The victim enums name their translation keys with
// nameof(Resources.Library.<Class>.<Key>); each member here is that key, and its value is the key.
namespace Resources.Library;

public static class Victim
{
    public const string Victims_DoctorNeeded = nameof(Victims_DoctorNeeded);
    public const string Victims_ICUNeeded = nameof(Victims_ICUNeeded);
    public const string Victims_Isolated = nameof(Victims_Isolated);
    public const string Victims_ReanimationNeeded = nameof(Victims_ReanimationNeeded);
}

public static class VictimContaminationType
{
    public const string Victims_Biological = nameof(Victims_Biological);
    public const string Victims_Chemical = nameof(Victims_Chemical);
    public const string Victims_Nuclear = nameof(Victims_Nuclear);
    public const string Victims_Radiation = nameof(Victims_Radiation);
}

public static class VictimDecontaminationType
{
    public const string Victims_DecontaminationResource = nameof(Victims_DecontaminationResource);
    public const string Victims_DecontaminationStaff = nameof(Victims_DecontaminationStaff);
    public const string Victims_DecontaminationVictim = nameof(Victims_DecontaminationVictim);
}

public static class VictimState
{
    public const string Victims_Intubated = nameof(Victims_Intubated);
    public const string Victims_Monitored = nameof(Victims_Monitored);
    public const string Victims_NeedsOxygen = nameof(Victims_NeedsOxygen);
    public const string Victims_PSNV = nameof(Victims_PSNV);
    public const string Victims_Reanimated = nameof(Victims_Reanimated);
    public const string Victims_Ventilated = nameof(Victims_Ventilated);
}
