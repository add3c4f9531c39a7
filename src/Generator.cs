/*
 * Builds random characters, and messages with rewards, from name lists and customization data.
 */
using System.Collections.Generic;
using UnityEngine;
using EvvoVio.Customization;

[CreateAssetMenu(menuName = "Custom/Generator")]
public class Generator : ScriptableObject
{
	[Header("Character")]
	public CustomizationData data;
	public List<string> maleNames;
	public List<string> femaleNames;
	[Header("Messages")]
	public List<string> messages;

	public Character GenerateCharacter()
	{
		Character c = new Character("A");
		// The int Random.Range excludes its upper bound, so sex is 0 or 1 and each index stays
		// inside its list; every list must be non-empty.
		c.sex = Random.Range(0,2);
		c.characterName = c.sex == 0 ? maleNames[Random.Range(0, maleNames.Count)] : femaleNames[Random.Range(0, femaleNames.Count)];
		c.face = Random.Range(0, data.faceDatas.Count);
		c.bodyShape = Random.Range(0, data.bodyShapeDatas.Count);
		c.bodyColor = Random.Range(0, data.skinColors.Count);
		c.hair = Random.Range(0, data.hairDatas.Count);
		c.hairColor = Random.Range(0, data.hairColors.Count);
		return c;
	}

	public Message GenerateMessage(float clotheChance = .3f)
	{
		Message message = new Message(GenerateCharacter(), messages[Random.Range(0,messages.Count)]);
		// With the default 0.3, about 30% of messages get Reward(0,0). The rest split evenly
		// between 100 to 399 in the first value and 50 to 99 in the second.
		if(Random.Range(0f,1f) < clotheChance)
		{
			message.reward = new Reward(0,0);
		}
		else
		{
			if(Random.Range(0,2) < 1)
			{
				message.reward = new Reward(Random.Range(100,400),0);
			}
			else
			{
				message.reward = new Reward (0, Random.Range(50,100));
			}
		}
		return message;
	}
}
