/*
 * Produces canned chat replies to typed text. init hands out a shared Translator. setResponse must
 * run before getResponse, since it fills the keyword table and the whole-sentence table and
 * refreshes the time, day and date replies. getResponse removes one trailing punctuation mark and
 * turns the first "'s" into " is". It then looks for an exact sentence match, else scans the words
 * for keywords, else falls back to a stock reply. removeHowDoYouMake separately strips filler
 * words from a drink request.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
using System.Data.SqlServerCe;



namespace Pocket_Drink_Mixer
{
	public class Translator
	{

		/// <summary>
		/// Single-word keywords mapped to replies, filled once by setResponse.
		/// </summary>
		private Hashtable ht;
		/// <summary>
		/// Filler words, created on the first removeHowDoYouMake call. Only the values are checked;
		/// the integer keys are not used.
		/// </summary>
		private Hashtable buzzWords;
		/// <summary>
		/// Whole lowercase phrases mapped to replies. The input is matched after punctuation and
		/// apostrophe handling.
		/// </summary>
		private Hashtable sentence;
		/// <summary>
		/// The instance handed out by init. The constructor is public too, so other instances can
		/// be made.
		/// </summary>
		public static Translator vocab;
        /// <summary>
        /// Counts getResponse calls that ended with the stock fallback reply.
        /// </summary>
        private int qCount = 0;
		public Translator()
		{
			ht = new Hashtable();
			sentence = new Hashtable();
		}

		/// <summary>
		/// Creates the shared instance on the first call and returns that same instance on every
		/// later call.
		/// </summary>
		public static Translator init()
		{
			if(vocab == null)
			{
				vocab = new Translator();
			}
			return vocab;
		}

		
		/// <summary>
		/// Repeated calls are fine: the fixed entries are added only while each table is empty,
		/// because Hashtable.Add throws on a duplicate key.
		/// </summary>
		public void setResponse()
		{
			if(ht.Count < 1)
			{
				ht.Add("vodka", "Looking for drinks\nwith Vodka?");
				ht.Add("rum", "Looking for\ndrinks with Rum?");
				ht.Add("bourbon", "Looking for drinks\nwith Bourbon?");
				ht.Add("gin", "Looking for drinks\nwith Gin?");
				ht.Add("scotch", "Looking for drinks\nwith Scotch?");
				ht.Add("brandy", "Looking for drinks\nwith Brandy?");
				ht.Add("chartreuse", "Looking for drinks\nwith Chartreuse?");
				ht.Add("whiskey", "Looking for drinks\nwith Whiskey?");
				ht.Add("tequila", "Looking for drinks\nwith Tequila?");
				ht.Add("amaretto", "Looking for drinks\nwith Amaretto?");
				ht.Add("beer", "Looking for drinks\nwith Beer?");
				ht.Add("wine", "Looking for drinks\nwith Wine?");
				ht.Add("curacao", "Looking for drinks\nwith Curacao?");
				ht.Add("schnapps", "Looking for drinks\nwith Schnapps?");
				ht.Add("benedictine", "Looking for drinks\nwith benedictine?");
				ht.Add("sherry", "Looking for drinks\nwith Sherry?");
				ht.Add("cognac", "Looking for drinks\nwith Cognac?");
				ht.Add("kahlua", "Looking for drinks\nwith Kahlua?");
				ht.Add("vermouth", "Looking for drinks\nwith Vermouth?");
				ht.Add("champagne", "Looking for drinks\nwith Champagne?");
				ht.Add("look", "Hold on while\nI find that.");
				ht.Add("get", "Hold on while\nI find that.");
				ht.Add("find", "Hold on while\nI find that.");
				ht.Add("make", "Hold on while\nI find that.");
				ht.Add("time", "Did you ask\nme the time?");
				ht.Add("date", "Did you ask\nme the date?");
				ht.Add("topless", "You want me to\ntake my top off?");
				ht.Add("tits", "You want me to\ntake my top off?");
				ht.Add("pussy", "Sorry I don't \ndo that. Unless..");
				// The empty key matches an empty input, and also an empty piece left by splitting
				// text that has doubled or trailing spaces.
				ht.Add("", "What are\nyou saying?");
				ht.Add("bitch", "That's not a\nnice thing to say.");
				ht.Add("cunt", "That's not a\nnice thing to say.");
				ht.Add("asshole", "That's not a\nnice thing to say.");
				ht.Add("dike", "That's not a\nnice thing to say.");
				ht.Add("dick", "That's not a\nnice thing to say.");
				ht.Add("slut", "That's not a\nnice thing to say.");
				ht.Add("ho", "That's not a\nnice thing to say.");
				ht.Add("whore", "That's not a\nnice thing to say.");
				ht.Add("swallow", "Oh hell yes!");
				ht.Add("team", "I'm a Cardnals fan.");
            }
			
			if(sentence.Count < 1)
			{
				sentence.Add("what is your name", "My name is Lisa.\nWhat's yours?");
				sentence.Add("who are you", "My name is Lisa.\nWhat's yours?");
				sentence.Add("how big are your boobs", "What?! Well,\n32 D's.");
				sentence.Add("how big are your tits", "What?! Well,\n32 D's.");
                sentence.Add("any suggestions", "Well my favorite\ndrink is Beer.");
				sentence.Add("how old are you", "I'm only 22.\nIs that Ok?");
				sentence.Add("what is your sign", "I'm a Capricorn.");
				sentence.Add("what is your favorite show", "I love the\nSimpsons.");
				sentence.Add("who is your daddy", "My father's name\nis Mike, Why?");
				sentence.Add("hey sweetie", "Excuse Me?!");
				sentence.Add("i love you", "Oh, that's nice.");
				sentence.Add("where do you live", "I live in\nthe processor.");
				sentence.Add("where are you", "I live in\nthe processor.");
				sentence.Add("what is the secret of life", "Live for today.");
				sentence.Add("what time do you get off", "I get off \nat 11.");
				sentence.Add("come here often", "Every night.");
				sentence.Add("do you swallow", "Of course.");
				sentence.Add("is size important", "Well.. Yes.");
				sentence.Add("where do babys come from", "Umm, the pussy?");
				sentence.Add("what is your favorite drink", "Vodka Martini\nstraight up.");
				sentence.Add("what drink do you recommend", "Vodka Martini\nstraight up.");
				sentence.Add("what do you recommend", "Whiskey Sour\nstraight up.");
				sentence.Add("who made you", "zalsaRa technologies");
				sentence.Add("what do i owe you", "$11.99");
				sentence.Add("how much", "$11.99");
				sentence.Add("do you play pool", "I was never \nvery good.");
				sentence.Add("you want to fuck", "You're being bad.");
				sentence.Add("what are the specials", "Sorry we don't \nhave specials");
			}
			// The time, day and date replies are set anew on every call, so each answer is current.
			sentence["what time is it"] = "Oh, it's \n" + getTime();
			sentence["what is the time"] = "Oh, it's \n" + getTime();
			sentence["what is the day"] = "Oh, it's \n" + getDay();
			sentence["what day is it"] = "Oh, it's \n" + getDay();
			sentence["what is the date"] = "Oh, it's \n" + getDate();
		}

		/// <summary>
		/// Uses the current culture's short time format.
		/// </summary>
		public string getTime()
		{
			return DateTime.Now.ToShortTimeString();
		}

		public string getDate()
		{
			return DateTime.Now.ToShortDateString();
		}

		/// <summary>
		/// Concatenating with an empty string turns the DayOfWeek value into its name, such as
		/// "Monday".
		/// </summary>
		public string getDay()
		{
			return DateTime.Now.DayOfWeek + "";
		}

		/// <summary>
		/// Removes at most one trailing '.', '!' or '?', so "what?!" becomes "what?".
		/// </summary>
		public static string removePunctuation(string s)
		{
			if (s.EndsWith(".") || s.EndsWith("!") || s.EndsWith("?"))
			{
				s = s.Remove(s.Length - 1, 1);
			}
			return s;
		}

		/// <summary>
		/// Removes the first whole-word occurrence in s of each filler word found in the input.
		/// Matching is case-sensitive, so "How" is kept. For example, "how do i make a Mojito?"
		/// becomes "Mojito".
		/// </summary>
		public String removeHowDoYouMake(string s)
		{
			if(buzzWords == null)
			{
				buzzWords = new Hashtable();
				buzzWords.Add(0, "how");
				buzzWords.Add(1, "do");
				buzzWords.Add(2, "i");
				buzzWords.Add(3, "make");
				buzzWords.Add(4, "a");
				buzzWords.Add(5, "an");
				buzzWords.Add(6, "me");
				buzzWords.Add(7, "what");
				buzzWords.Add(8, "is");
				buzzWords.Add(9, "in");
				buzzWords.Add(10, "what's");
				buzzWords.Add(11, "you");
				buzzWords.Add(12, "have");
			}
			s = removePunctuation(s);

			string[] str;
			str = s.Split(' ');
			for(int i = 0; i < str.Length; i++)
			{
				if(buzzWords.ContainsValue(str[i]))
				{
					// Padding s with spaces finds the word whole, not inside a longer word.
					int ind = (" " + s + " ").IndexOf(" " + str[i] + " ");
					// ind is found in the padded string, where the leading space shifts positions
					// by one, so it equals the word's start in s. Only the word is removed and its
					// neighbouring spaces stay; Trim cleans up the ends.
					s = s.Remove(ind, str[i].Length);
				}
			}
			return s.Trim();
		}
	
		/// <summary>
		/// Replaces only the first "'s", and matching is case-sensitive. For example, "what's your
		/// sign" becomes "what is your sign".
		/// </summary>
		private string removeApost(string s)
		{
			int index = s.IndexOf("'s");
			if (index >= 0)
			{
				s = s.Remove(index, 2);
				s = s.Insert(index, " is");
			}
			return s;
		}

		public string getResponse(string key)
		{
			// Makes sure the shared Utils instance exists; the returned instance is not used here.
			Utils.init();
			IDictionaryEnumerator ide, ide2;
			ide = ht.GetEnumerator();
			ide2 = sentence.GetEnumerator();
			string returnValue = "";
			key = removePunctuation(key);
			key = removeApost(key);

			if (sentence.ContainsKey(key.ToLower()))
			{
				while (ide2.MoveNext())
				{
					if (ide2.Key.ToString().ToLower().Equals(key.ToLower()))
					{
						returnValue = ide2.Value.ToString();
						break;
					}
				}
				return returnValue;
			}
			else
			{
				// Otherwise each space-separated word is tried as a keyword; the last one that
				// matches gives the reply.
				string[] s2 = key.Split(' ');
				foreach (string s in s2)
				{
					if (ht.ContainsKey(s.ToLower()))
					{
						// The same enumerator is reused for each word, so it must be rewound after
						// an earlier scan left it part way through.
						ide.Reset();
						while (ide.MoveNext())
						{
							if (ide.Key.ToString().ToLower().Equals(s.ToLower()))
							{
								returnValue = ide.Value.ToString();
								break;
							}
						}
					}
				}
				// If no word matched, the stock line is returned and counted. For example, "hello
				// there" matches no key and gets "Umm, let me see...".
				if (returnValue.Equals(""))
				{
					returnValue = "Umm, let me see...";
                    qCount++;
				}
			}	
			return returnValue;
		}

	}


}
