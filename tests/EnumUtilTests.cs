using Xunit;

public class EnumUtilTests
{
	[Fact]
	public void GetStringValueAnswersTheDescriptionElseTheName()
	{
		Assert.Equal("Aaron", IllustAssetGroupType.Aaron.GetStringValue());
		Assert.Equal("Nothing", EnumUtil.GetStringValue(IllustAssetGroupType.Nothing));
		Assert.Equal(IllustAssetGroupType.Ariana, EnumUtil.GetEnumValue(typeof(IllustAssetGroupType), "Ariana"));
	}
}
