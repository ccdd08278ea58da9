/// <summary>
/// Window and building kinds; Camp sends Shop, Artefacts, Menu and Statistic to getWindow as ints.
/// </summary>
public enum EnumBuild { Mine, Artefacts, Skill, Shop, Translated, Menu, Statistic, MessageBuyBuild, MessageUpBuild }
