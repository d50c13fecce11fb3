/*
 * Shows the quest message over a background texture loaded from Resources and runs the transition
 * animations. A background change shrinks the image, swaps the texture when the shrink ends, grows
 * it back, then notifies QuestScreen. The level-up badge grows in, then refills strength, saves,
 * and hands off to QuestScreen. Tween callbacks are looked up by name, so the callWhenFinished
 * strings must match these method names.
 */
using UnityEngine;

public class QuestInfo : MonoBehaviour {
	
	public UILabel questMessageLB;
	public UITexture questBg;
	public UISprite levelupBg;
	public int currentQuest;
	public Animator bgQuestAnimator;
	/// <summary>
	/// Holds the next background name between RunBackgroundQuestAnimation and its finish callback,
	/// ShowNewQuestBackground.
	/// </summary>
	private string questBgSpriteName;
	// Use this for initialization
	void Start () {
		bgQuestAnimator.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitQuestInfo(int currentQuest,string questMessage,string questBgName)
	{
		this.currentQuest = currentQuest;
		questMessageLB.text = questMessage;
		Texture questBgTexture = Resources.Load("QuestTexture/" + questBgName,typeof(Texture)) as Texture;
		questBg.mainTexture = questBgTexture;
		questBg.MakePixelPerfect();
		questMessageLB.MakePixelPerfect();
		// The level-up badge is hidden for a fresh quest.
		levelupBg.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// This overload keeps the current background and only changes the message.
	/// </summary>
	public void InitQuestInfo(int currentQuest,string questMessage)
	{
		this.currentQuest = currentQuest;
		questMessageLB.text = questMessage;
		questMessageLB.MakePixelPerfect();
		questBg.MakePixelPerfect();
	}
	
	public void RunBackgroundQuestAnimation(string questBgName)
	{
		bgQuestAnimator.enabled = false;
		// The message is cleared so it does not show over the shrinking image.
		questMessageLB.text = string.Empty;
		questBgSpriteName = questBgName;
		// Shrinks the background to 5% scale over 0.8 seconds.
		TweenScale scale = TweenScale.Begin(questBg.gameObject,0.8F,Vector3.one * 0.05f);
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "ShowNewQuestBackground";
		scale.Play();
	}
	
	public void ShowNewQuestBackground()
	{
		// The texture is swapped while the image is at its smallest.
		Texture questBgTexture = Resources.Load("QuestTexture/" + questBgSpriteName,typeof(Texture)) as Texture;
		questBg.mainTexture = questBgTexture;
		TweenScale scale = TweenScale.Begin(questBg.gameObject,0.8F,Vector3.one);
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "FinishShowNewQuestAnimation";
		scale.Play();
	}
	
	public void RunLevelUpAnimation()
	{
		levelupBg.gameObject.SetActive(true);
		// Starting from 5% scale makes the badge grow in.
		levelupBg.transform.localScale = Vector3.one * 0.05f;
		TweenScale scale = TweenScale.Begin(levelupBg.gameObject,0.5F,Vector3.one);
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "FinishLevelUpAnimation";
		scale.Play();
	}
	
	public void FinishLevelUpAnimation()
	{
		// Refills strength to the new level's maximum; ShowLevelupAnimation has already raised
		// userLevel before this callback runs.
		int maxStrength = GameConstant.StartStrength + ((Singleton<UserData>.Instance.userLevel-1)*GameConstant.AddMaxStrengthByLevelUP);
		Singleton<UserData>.Instance.userStrength = maxStrength;
		Singleton<UserData>.Instance.UpdateUserData();
		QuestScreen.instance.questHeader.SetStrengthBar(true);
		StartCoroutine(QuestScreen.instance.FinishLevelupAnimation());
	}
	
	public void FinishShowNewQuestAnimation()
	{
		QuestScreen.instance.FinishChangeImageEffect();
	}
	
	public void RunBGQuest()
	{
		bgQuestAnimator.enabled = true;
		bgQuestAnimator.SetBool("IsTween",true);
		// Layer -1 with normalized time 0 restarts the "QuestBg" state from its beginning.
		bgQuestAnimator.Play("QuestBg",-1,0);
	}
	
	public void DisabeleRunBG()
	{
		bgQuestAnimator.enabled = false;
	}
}
