/*
 * Holds one banner's settings (links, image links, id, reward, priority, quest frequency, show and
 * hide times, target), which the constructor sets and getters read back; no shown code changes
 * them afterwards.
 */
using UnityEngine;

public class NetworkManagerBanners : MonoBehaviour {

	private string url;
	private string imageUrl;
	private string imageBigUrl;
	private string id;
	private int reward;
	private int priority;
	private int questFrequency;
	private int timeHide;
	private int timeShow;
	private string target;

	
	/// <summary>
	/// Each argument is stored in the field of the same name; timeShow comes before timeHide here,
	/// the reverse of the field order above, so callers pass the show time eighth.
	/// </summary>
	public NetworkManagerBanners (string url, string imageUrl, string imageBigUrl, string id, int reward, int priority, int questFrequency, int timeShow, int timeHide, string target) {
		this.url = url;
		this.imageUrl = imageUrl;
		this.imageBigUrl = imageBigUrl;
		this.id = id;
		this.reward = reward;
		this.priority = priority;
		this.questFrequency = questFrequency;
		this.timeShow = timeShow;
		this.timeHide = timeHide;
		this.target = target;
	}

	public string GetUrl() {
		return this.url;
	}

	public string GetImageUrl() {
		return this.imageUrl;
	}

	public string GetImageBigUrl() {
		return this.imageBigUrl;
	}
	
	public string GetId() {
		return this.id;
	}

	public int GetReward() {
		return this.reward;
	}

	public int GetPriority() {
		return this.priority;
	}

	public int GetQuestFrequency() {
		return this.questFrequency;
	}

	public int GetTimeShow() {
		return this.timeShow;
	}

	/// <summary>
	/// Returns the constructor's ninth argument.
	/// </summary>
	public int GetTimeHide() {
		return this.timeHide;
	}

	public string GetTarget() {
		return this.target;
	}
}
