/*
 * Plays whole battles through Host alone, one pointer step at a time, and checks where pieces, the
 * hint and the check spheres end up in the world. Put drags from a side's sphere onto a pole.
 * Pieces reads one side's pieces, and JobTests starts the battle and reads the turn colour and UI
 * places. The camera maps screen (x, y) to world (x, z), so poles stand on a 4 by 4 grid at -7.5,
 * -2.5, 2.5 and 7.5, and a piece at height h sits at y = 1.4 + 2.8h. The assertions read Sign as
 * blue while player 1 is to move and red while player 2 is.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle's jobs and rules, played by dragging pieces from the source spheres onto the poles.
/// </summary>
public class BattleTests
{
	/// <summary>
	/// Drags a piece from the side's source sphere onto pole column + row * 4 and releases it.
	/// </summary>
	private static void Put(bool player1, int pole)
	{
		// Three frames: press on the sphere at screen x 13 for player 1 or -13 for player 2, move
		// onto the pole, then release there. Pole 6 is column 2, row 1, so its point is (2.5,
		// -2.5).
		Host.Pointer(player1 ? 13.0f : -13.0f, 0.0f, true);
		Host.Pointer(-7.5f + 5.0f * (pole % 4), -7.5f + 5.0f * (pole / 4), true);
		Host.Pointer(-7.5f + 5.0f * (pole % 4), -7.5f + 5.0f * (pole / 4), false);
	}

	private static List<Vector3> Pieces(int player)
	{
		List<Vector3> places = new List<Vector3>();
		Transform pieces = GameObject.Find("Scene/Player" + player + "Objects").transform;
		for (int i = 0; i < pieces.childCount; i++)
			places.Add(pieces.GetChild(i).position);
		return places;
	}

	[Fact]
	public void PiecesStackUpThePoleAndPassTheTurn()
	{
		JobTests.StartBattle(31, 0);
		for (int i = 0; i < 4; i++)
		{
			Put(i % 2 == 0, 5);
			// Piece i is its side's (i/2)-th piece, and each piece stacks one height higher: i = 3
			// is player 2's second piece, at y = 1.4 + 2.8 * 3 = 9.8.
			Vector3 piece = Pieces(i % 2 + 1)[i / 2];
			Assert.Equal((-2.5f, 1.4f + 2.8f * i, -2.5f), (piece.x, piece.y, piece.z));
			Assert.Equal(i % 2 == 0 ? Color.red : Color.blue, JobTests.Sign());
		}
	}

	[Fact]
	public void PieceOnAFullPoleOrBackOnItsSphereIsDiscardedAndTheTurnStays()
	{
		JobTests.StartBattle(31, 0);
		for (int i = 0; i < 4; i++)
			Put(i % 2 == 0, 0);
		// A tap on the sphere, with no drag over a pole, must not reuse the last piece's pole.
		Host.Pointer(13.0f, 0.0f, true);
		Host.Pointer(13.0f, 0.0f, false);
		// Four pieces fill pole 0, so this put is discarded: player 1 keeps two pieces and the
		// turn stays blue.
		Put(true, 0);
		// Dragged over pole 5 and dropped back on the sphere, this piece is also discarded.
		Host.Pointer(13.0f, 0.0f, true);
		Host.Pointer(-2.5f, -2.5f, true);
		Host.Pointer(13.0f, 0.0f, true);
		Host.Pointer(13.0f, 0.0f, false);
		Assert.Equal(2, Pieces(1).Count);
		Assert.Equal(Color.blue, JobTests.Sign());
		// A legal put still counts and passes the turn.
		Put(true, 1);
		Assert.Equal(3, Pieces(1).Count);
		Assert.Equal(Color.red, JobTests.Sign());
	}

	/// <summary>
	/// Moves alternate from player 1; line lists the four winning cells as column, height, row.
	/// </summary>
	[Theory]
	[InlineData("0 4 1 5 2 6 3", 1, "0,0,0 1,0,0 2,0,0 3,0,0")]
	[InlineData("3 0 3 0 3 0 6 0", 2, "0,0,0 0,1,0 0,2,0 0,3,0")]
	[InlineData("0 1 1 2 2 3 3 3 2 15 3", 1, "0,0,0 1,1,0 2,2,0 3,3,0")]
	[InlineData("0 5 5 10 10 15 15 15 10 3 15", 1, "0,0,0 1,1,1 2,2,2 3,3,3")]
	public void FourInALineWins(string moves, int winner, string line)
	{
		JobTests.StartBattle(31, 0);
		// For "0 1 1 2 2 3 3 3 2 15 3", player 1 ends with pieces on poles 0, 1, 2 and 3 at
		// heights 0, 1, 2 and 3 along row 0, which is the diagonal of the third case.
		string[] poles = moves.Split(' ');
		for (int i = 0; i < poles.Length; i++)
		{
			// The check spheres stay inactive until the winning move.
			Assert.Null(GameObject.Find("Scene/CheckSpheres"));
			Put(i % 2 == 0, int.Parse(poles[i]));
		}
		// Two seconds is 120 frames, run before the panel places are read.
		Host.Wait(2.0f);

		Assert.Equal(-200.0f, JobTests.Place("ResultPanel/Player" + winner).y, 0.01f);
		Assert.Equal(1250.0f, JobTests.Place("ResultPanel/Player" + (3 - winner)).y, 0.01f);
		Assert.Equal(-1670.0f, JobTests.Place("ResultPanel/ReturnButton").y, 0.01f);
		Transform checkSpheres = GameObject.Find("Scene/CheckSpheres").transform;
		string[] cells = line.Split(' ');
		for (int i = 0; i < 4; i++)
		{
			int[] cell = Array.ConvertAll(cells[i].Split(','), int.Parse);
			Vector3 p = checkSpheres.GetChild(i).position;
			// Column c, height h and row r give (-7.5 + 5c, 1.4 + 2.8h, -7.5 + 5r).
			Assert.Equal((-7.5f + 5.0f * cell[0], 1.4f + 2.8f * cell[1], -7.5f + 5.0f * cell[2]), (p.x, p.y, p.z));
		}
	}

	[Fact]
	public void MixedColoursAreNoLine()
	{
		JobTests.StartBattle(31, 0);
		// Player 1 moves whenever the counts are equal, so the sides alternate. Player 1 on poles
		// 0, 1 and 2 and player 2 on 3 and 4 leave row 0 mixed.
		foreach (int pole in new[] { 0, 3, 1, 4, 2 })
			Put(Pieces(1).Count == Pieces(2).Count, pole);
		Assert.Null(GameObject.Find("Scene/CheckSpheres"));
		Assert.Equal(Color.red, JobTests.Sign());
	}

	[Theory]
	[InlineData(0, 1, 2)]
	[InlineData(1, 2, 1)]
	public void ComputerAnswersWithTheOtherSide(int first, int player, int computer)
	{
		JobTests.StartBattle(30, first);
		Assert.Equal(player == 1 ? Color.blue : Color.red, JobTests.Sign());
		Put(player == 1, 0);
		// One second, 60 frames, for the computer's answer.
		Host.Wait(1.0f);

		Assert.Single(Pieces(player));
		Vector3 answer = Assert.Single(Pieces(computer));
		Assert.Contains(answer.x, new[] { -7.5f, -2.5f, 2.5f, 7.5f });
		Assert.Contains(answer.z, new[] { -7.5f, -2.5f, 2.5f, 7.5f });
		// The answer sits on some pole's next free cell. That cell is at height 1 only on pole 0,
		// above the player's piece.
		Assert.Equal(answer.x == -7.5f && answer.z == -7.5f ? 4.2f : 1.4f, answer.y, 0.01f);
		Assert.Equal(player == 1 ? Color.blue : Color.red, JobTests.Sign());
		Assert.Null(GameObject.Find("Canvas/Screen/BattlePanel/UndoButton"));
	}

	[Fact]
	public void HintShowsAFreeCellAtItsPolesNextHeight()
	{
		JobTests.StartBattle(31, 0);
		Put(true, 0);
		Put(false, 0);
		Put(true, 5);
		Host.Click(22);

		Vector3 hint = GameObject.Find("Scene/HintSphere").transform.position;
		List<Vector3> pieces = Pieces(1);
		pieces.AddRange(Pieces(2));
		// Counts the pieces already on the hinted pole, whose next cell the hint must show.
		int below = pieces.FindAll(p => p.x == hint.x && p.z == hint.z).Count;
		Assert.Contains(hint.x, new[] { -7.5f, -2.5f, 2.5f, 7.5f });
		Assert.Contains(hint.z, new[] { -7.5f, -2.5f, 2.5f, 7.5f });
		Assert.Equal(1.4f + 2.8f * below, hint.y, 0.01f);
	}

	[Fact]
	public void UndoTakesBackTheLastPieceOnce()
	{
		JobTests.StartBattle(31, 0);
		Put(true, 0);
		Put(false, 0);
		Assert.NotNull(GameObject.Find("Canvas/Screen/BattlePanel/UndoButton"));
		// The first click removes player 2's piece and gives the turn back. The button then hides,
		// and a second click changes nothing.
		Host.Click(23);
		Assert.Empty(Pieces(2));
		Assert.Equal(Color.red, JobTests.Sign());
		Assert.Null(GameObject.Find("Canvas/Screen/BattlePanel/UndoButton"));
		Host.Click(23);
		Assert.Single(Pieces(1));
		Assert.Equal(Color.red, JobTests.Sign());

		Put(false, 0);
		// Player 2's next piece lands at height 1, on player 1's piece, because the removed piece
		// freed that cell.
		Assert.Equal(4.2f, Assert.Single(Pieces(2)).y, 0.01f);
	}
}
