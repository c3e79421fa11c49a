/*
 * Drives a CycleBuffer from a 4-byte start through a 2000-byte write, a peek, a skip with
 * compaction and the final reads.
 */
using LightNet;
using Xunit;

public class LightNetBufferTests
{
	[Fact]
	public void CycleBufferGrowsPeeksAndCompacts()
	{
		var buffer = new CycleBuffer(4);
		var data = new byte[2000];
		for (int i = 0; i < data.Length; i++)
			data[i] = (byte)i;
		buffer.WriteBytes(data, data.Length);
		Assert.Equal(2000, buffer.GetBufferLength());

		var head = new byte[10];
		Assert.True(buffer.AccessBytes(head, 10));
		Assert.Equal(2000, buffer.GetBufferLength());
		Assert.True(buffer.SkipBytes(1500));
		buffer.CompactBuffer();
		Assert.Equal(500, buffer.GetBufferLength());

		var rest = new byte[600];
		Assert.True(buffer.ReadBytes(rest, 600));
		// Each data[i] is i mod 256, so rest[0] must equal 1500 mod 256 = 220.
		Assert.Equal(data[1500], rest[0]);
		Assert.Equal(data[1999], rest[499]);
		Assert.Equal(0, buffer.GetBufferLength());
		Assert.False(buffer.ReadBytes(rest, 0));
	}
}
