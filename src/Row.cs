/*
 * One column of the level, built from the pattern tables in Game.parts. Each new row continues the
 * previous row's pattern one column further, or picks a new pattern when the old one runs out,
 * then sets each slot's block, belt and missile from the cell value. After that it tells the
 * previous row who follows it so that row can pick end or middle sprites. blocks and belts are
 * parallel arrays of the same length.
 */
using UnityEngine;

public class Row : Spawnable
{
	public BaseClass[] blocks;
	public BaseClass[] belts;
	public Sprite barLeft;
	public Sprite barMid;
	public Sprite barRight;
	public Sprite beltLeft;
	public Sprite beltMid;
	public Sprite beltRight;
	
	/// <summary>
	/// part and count are inherited from the previous row, with count decreasing by one per row.
	/// </summary>
	public int part = -1;
	public int count = -1;
	public Row prevRow;

	public Spawner missileSpawner;
	public Missile missile;

	public void Setup()
	{
		prevRow = MyPlayer.instance.prevRow;

		if(MyPlayer.instance.prevRow != null)
		{
			part = MyPlayer.instance.prevRow.part;
			count = MyPlayer.instance.prevRow.count - 1;
		}

		// A new pattern is picked for the first row (always pattern 0) or once count reaches -1;
		// Random.Range(1, 55) gives 1 to 54, and a non-zero testPart overrides the choice.
		if(count == -1 || MyPlayer.instance.prevRow == null)
		{
			if(MyPlayer.instance.prevRow == null)
				part = 0;
			else
				part = Random.Range(1, 55);

			if(Game.instance.testPart != 0)
				part = Game.instance.testPart;

			// Adds 4 or 5 extra rows before the pattern starts, so the rows at the start of a
			// pattern are empty.
			count = Game.parts[part][0].Count + Random.Range(4, 6);
		}

		int length = Game.parts[part][0].Count;
		// With length 10 and count 14, startIndex runs -5, -4 ... -1 (empty rows), then 0 to 9
		// through the pattern's columns.
		int startIndex = length - count - 1;

		for(int i = 0; i < blocks.Length; i++)
		{
			if(startIndex < 0)
			{
				blocks[i].gc.SetActive(false);
				belts[i].gc.SetActive(false);
			}
			else
			{
				// Cell 1 is always a block; cell 3 is a block two times in three, or always while
				// testing a part.
				blocks[i].gc.SetActive(Game.parts[part][i][startIndex] == 1 || (Game.parts[part][i][startIndex] == 3 && (Random.Range(0, 3) != 0 || Game.instance.testPart != 0)));

				if(Game.parts[part][i][startIndex] == 2)
				{
					belts[i].gc.SetActive(true);

					// Only the first belt of a player's run gets the hang object, placed at a
					// fixed offset on that belt.
					if(MyPlayer.instance.firstBelt)
					{
						MyPlayer.instance.firstBelt = false;
						Game.instance.hang.gc.SetActive(true);
						Game.instance.hang.tc.parent = belts[i].tc;
						Game.instance.hang.tc.localPosition = new Vector3(0.64f, 0.9f, 0);
					}
				}
				else
					belts[i].gc.SetActive(false);

				// Cell 4 spawns a missile from the pool at this slot, recording its starting
				// height.
				if(Game.parts[part][i][startIndex] == 4)
				{
					missile = missileSpawner.Spawn<Missile>();
					missile.tc.position = blocks[i].tc.position;
					missile.startY = missile.tc.position.y;
				}
			}
		}

		// The previous row's sprites depend on this row, so they are set only now.
		if(MyPlayer.instance.prevRow != null)
			MyPlayer.instance.prevRow.SetupBlocks(this);
	}

	void Update()
	{
		// Returned to the pool once it is 5.12 units behind the player.
		if(tc.position.x < MyPlayer.instance.tc.position.x - 5.12f)
			spawner.Retire(this);
	}

	public void SetupBlocks(Row nextRow)
	{
		for(int i = 0; i < blocks.Length; i++)
		{
			if(blocks[i].gc.activeSelf)
			{
				// A block with no block on either side is hidden; otherwise the left, right or
				// middle sprite follows from which neighbours have blocks.
				if(prevRow == null || !prevRow.blocks[i].gc.activeSelf)
				{
					if(nextRow == null || !nextRow.blocks[i].gc.activeSelf)
						blocks[i].gc.SetActive(false);
					else
						blocks[i].sc.sprite = barLeft;
				}
				else if(nextRow == null || !nextRow.blocks[i].gc.activeSelf)
					blocks[i].sc.sprite = barRight;
				else
					blocks[i].sc.sprite = barMid;
			}

			// The hang object follows the belt only until the next row is set up, then it is
			// detached.
			if(Game.instance.hang.tc.parent == belts[i].tc)
				Game.instance.hang.tc.parent = null;

			if(belts[i].gc.activeSelf)
			{
				if(prevRow == null || !prevRow.belts[i].gc.activeSelf)
					belts[i].sc.sprite = beltLeft;
				else if(nextRow == null || !nextRow.belts[i].gc.activeSelf)
					belts[i].sc.sprite = beltRight;
				else
					belts[i].sc.sprite = beltMid;
			}
		}
	}
}
