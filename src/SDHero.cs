/// <summary>
/// A hero's own stats, before gear and relics: initHeroData fills them.
/// </summary>
public class SDHero : SDBasicProperty
{
}
