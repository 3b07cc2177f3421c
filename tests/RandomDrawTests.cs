/*
 * Resets the ball 300 times under Host's seeded draws and expects the drawn start spots to be
 * exactly the set of every spot in the four distance lists. It then expects difficulty 30 to
 * activate the wall's last player.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RandomDrawTests
{
	[Fact]
	public void DrawsReachEverySpotListSpotAndWallPlayer()
	{
		Host.Load("Stadium2");
		AHShootBall ball = Host.Get<AHShootBall>("Ball");
		HashSet<Transform> drawn = new HashSet<Transform>();
		for(int i = 0; i < 300; i++)
		{
			ball.gameObject.SendMessage("ResetBall");
			drawn.Add(ball.initialPosition);
		}
		Assert.Equal(new[] { ball.Initial20m, ball.Initial22m, ball.Initial26m, ball.Initial30m }.SelectMany(l => l).ToHashSet(), drawn);
		AHShootWall wall = Host.Get<AHShootWall>("Wall0");
		wall.SetDifficulty(30);
		Assert.True(wall.players[wall.players.Length - 1].gameObject.active);
	}
}
