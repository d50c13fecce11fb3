/*
 * Pairs a quest message ID with its text.
 */
using UnityEngine;


public class QuestMessageData {
	public int message_id;
	public string quest_message;
	
	public QuestMessageData(int id,string message)
	{
		message_id = id;
		quest_message = message;
	}
}
