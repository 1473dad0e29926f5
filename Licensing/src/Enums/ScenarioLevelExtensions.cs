/*
 * Answers whether a scenario level belongs to a named set by looking the set up in a fixed table
 * and scanning the array of levels it admits.
 */
using System.Diagnostics.CodeAnalysis;

namespace Licensing.Enums;

public static class ScenarioLevelExtensions
{
    /// <summary>
    /// Holds one array for each of the ten ScenarioLevelSetEnum members. None, Admin,
    /// CADInvestigator, Controller, MSTR, NonCADInvestigator and Supervisor appear in no array, so
    /// Check always returns false for them.
    /// </summary>
    static readonly Dictionary<ScenarioLevelSetEnum, ScenarioLevelEnum[]> sets = new()
    {
        {ScenarioLevelSetEnum.Advanced_Enterprise_Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Advanced, ScenarioLevelEnum.Enterprise, ScenarioLevelEnum.Platinum } },
        {ScenarioLevelSetEnum.Basic_Advanced_Enterprise_Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Basic, ScenarioLevelEnum.Advanced, ScenarioLevelEnum.Enterprise, ScenarioLevelEnum.Platinum } },
        {ScenarioLevelSetEnum.Bundle_Startup,new ScenarioLevelEnum[] { ScenarioLevelEnum.Bundle, ScenarioLevelEnum.Startup } },
        {ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Bundle, ScenarioLevelEnum.Startup, ScenarioLevelEnum.Advanced, ScenarioLevelEnum.Enterprise, ScenarioLevelEnum.Platinum } },
        {ScenarioLevelSetEnum.Bundle_Startup_Enterprise_Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Bundle, ScenarioLevelEnum.Startup, ScenarioLevelEnum.Enterprise, ScenarioLevelEnum.Platinum } },
        {ScenarioLevelSetEnum.Enterprise_Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Enterprise, ScenarioLevelEnum.Platinum } },
        {ScenarioLevelSetEnum.Free_Bundle_Startup_Advanced_Enterprise_Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Free, ScenarioLevelEnum.Bundle, ScenarioLevelEnum.Startup, ScenarioLevelEnum.Advanced, ScenarioLevelEnum.Enterprise, ScenarioLevelEnum.Platinum } },
        {ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Basic, ScenarioLevelEnum.Bundle, ScenarioLevelEnum.Startup, ScenarioLevelEnum.Advanced, ScenarioLevelEnum.Enterprise, ScenarioLevelEnum.Platinum } },
        {ScenarioLevelSetEnum.Bundle_Advanced_Enterprise_Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Bundle, ScenarioLevelEnum.Advanced, ScenarioLevelEnum.Enterprise, ScenarioLevelEnum.Platinum } },
        {ScenarioLevelSetEnum.Platinum,new ScenarioLevelEnum[] { ScenarioLevelEnum.Platinum } }
    };

    /// <summary>
    /// Free passes only Free_Bundle_Startup_Advanced_Enterprise_Platinum, and Platinum passes every
    /// set except Bundle_Startup. For example, Startup with Bundle_Startup_Enterprise_Platinum is
    /// true and Advanced with it is false, while a set value outside the table throws
    /// KeyNotFoundException.
    /// </summary>
    static public bool Check(this ScenarioLevelEnum lvl, ScenarioLevelSetEnum requiredLevels)
        => sets[requiredLevels].Contains(lvl);
}
