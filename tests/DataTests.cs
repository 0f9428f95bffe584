using System;
using data;
using game;
using main;
using Xunit;

[Collection("game")]
public class DataTests
{
	[Fact]
	public void TablesLoadAndGiveStatsByLevel()
	{
		AppData apdat = AppData.GetInstance();
		Character c = apdat.characters_[2];
		Assert.Equal("せんし", c.name_);
		Assert.Equal(c.hpInit_, c.GetParam(Character.PARAM_0, 1));
		Assert.Equal(c.hpMax_, c.GetParam(Character.PARAM_0, 500));
		foreach (int id in new[] { 10, 12, 13, 15, 17, 18, 19, 20, 22, 23, 25, 27, 29, 31, 33, 34, 35, 39, 42, 43, 48, 52, 53, 54, 57, 58, 59, 60, 69 })
			Assert.Equal(id, apdat.eventData_[id].id_);
	}
}
