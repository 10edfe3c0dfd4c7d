using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
	/// <summary>
	/// The player's local leaderboards, kept in the save file.
	/// </summary>
	[Serializable]
	public class Leaderboards
	{
		public List<Leaderboard> Boards = new List<Leaderboard>();

		/// <summary>
		/// Creates a board for each configured one that does not exist yet; existing boards keep
		/// their scores.
		/// </summary>
		public void Add(List<Config.Leaderboard> boards)
		{
			foreach (Config.Leaderboard board in boards)
			{
				if (Find(board.RefName) == null)
				{
					Boards.Add(new Leaderboard(board));
				}
			}
		}

		/// <summary>
		/// Enters a score on the board. The board keeps only its MaxScores best scores in its Short
		/// order; a score equal to a kept one goes after it. An unknown board is ignored.
		/// </summary>
		public void Report(string board, string player, float score)
		{
			Leaderboard found = Find(board);
			if (found == null)
			{
				return;
			}
			found.Scores.Add(new Score(player, score));
			IEnumerable<Score> ordered = found.Short == ShortMethod.Descending
				? found.Scores.OrderByDescending(s => s.Value)
				: found.Scores.OrderBy(s => s.Value);
			found.Scores = ordered.Take(found.MaxScores).ToList();
		}

		/// <summary>
		/// r[0] holds the board's player names and r[1] its scores, best first, one per line. A
		/// score is written as the plain number, such as "12.5". An unknown or empty board gives
		/// two empty strings.
		/// </summary>
		public void GetScores(string board, out string[] r)
		{
			r = new string[] { string.Empty, string.Empty };
			Leaderboard found = Find(board);
			if (found == null)
			{
				return;
			}
			r[0] = string.Join("\n", found.Scores.Select(s => s.Name));
			r[1] = string.Join("\n", found.Scores.Select(s => s.Value.ToString(CultureInfo.InvariantCulture)));
		}

		Leaderboard Find(string refName)
		{
			return Boards.Find(b => b.RefName == refName);
		}
	}

	/// <summary>
	/// One local board, created from its configuration.
	/// </summary>
	[Serializable]
	public class Leaderboard
	{
		public string RefName;
		public int MaxScores;
		public LeaderboardType Type;
		public ShortMethod Short;
		public List<Score> Scores = new List<Score>();

		public Leaderboard()
		{
			RefName = string.Empty;
			MaxScores = 10;
			Type = LeaderboardType.Score;
			Short = ShortMethod.Descending;
		}

		public Leaderboard(Config.Leaderboard board)
		{
			RefName = board.RefName;
			MaxScores = board.MaxScores;
			Type = (LeaderboardType)Enum.Parse(typeof(LeaderboardType), board.LeaderboardType, true);
			Short = (ShortMethod)Enum.Parse(typeof(ShortMethod), board.ShortMethod, true);
		}
	}

	/// <summary>
	/// A player's score on a board.
	/// </summary>
	[Serializable]
	public class Score
	{
		public string Name;
		public float Value;

		public Score()
		{
			Name = string.Empty;
		}

		public Score(string name, float value)
		{
			Name = name;
			Value = value;
		}
	}
}
