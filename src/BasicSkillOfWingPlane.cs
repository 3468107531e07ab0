/// <summary>
/// Basic wing plane skill choices, with None as the default zero value.
/// </summary>
public enum BasicSkillOfWingPlane
{
    None,
    GoldAdd,
    ScoreAdd,
    FireAdd,
    GoldFireAdd,
    GoldScoreAdd,
    FireScoreAdd,
    FireScoreGoldAdd1,
    FireScoreGoldAdd5,
    FireScoreGoldAdd10,
}
