/// <summary>
/// Card record with two stat pairs: base attack and defence, and the level-adjusted values.
/// BattleScreen builds it from the m_card and user_card tables, and Army sums cardAttack and
/// cardDefence.
/// </summary>
public class CardData {
	public int cardID;
	public string cardName;
	public int cardLevel;
	public double cardBaseAttack;
	public double cardBaseDefence;
	public double cardAttack;
	public double cardDefence;
	
	public CardData(int id,string name,int lv,double baseAttack,double baseDefence,double attack,double defence)
	{
		cardID = id;
		cardName = name;
		cardLevel = lv;
		cardBaseAttack = baseAttack;
		cardBaseDefence = baseDefence;
		cardAttack = attack;
		cardDefence = defence;
	}
}
