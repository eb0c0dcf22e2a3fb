using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace dl4pTOyHsMQbSo8Rxd
{
	internal partial class bymALRf1lpiBkvXQPs
	{
		private const string StringResourceName = "9e519393-d52d-40b5-931b-769d7ab127af";

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string CjVsLGIdS(int a)
		{
			// An empty cache means nothing has been decoded yet, so only the first call reads and
			// decodes the resource and later calls reuse the bytes.
			if (mi0uwqMbS.Length == 0)
			{
				Assembly assembly = typeof(bymALRf1lpiBkvXQPs).Assembly;
				Stream manifestResourceStream = assembly.GetManifestResourceStream(StringResourceName);
				BinaryReader binaryReader = new BinaryReader(manifestResourceStream);
				binaryReader.BaseStream.Position = 0L;
				byte[] data = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);

				// The key and the IV start as zeros.
				byte[] key = new byte[32];
				byte[] iv = new byte[16];

				byte[] publicKeyToken = typeof(bymALRf1lpiBkvXQPs).Assembly.GetName().GetPublicKeyToken();
				if (publicKeyToken != null && publicKeyToken.Length > 0)
				{
					// The eight token bytes go into the odd IV positions. Without a public key
					// token the IV stays zero.
					iv[1] = publicKeyToken[0];
					iv[3] = publicKeyToken[1];
					iv[5] = publicKeyToken[2];
					iv[7] = publicKeyToken[3];
					iv[9] = publicKeyToken[4];
					iv[11] = publicKeyToken[5];
					iv[13] = publicKeyToken[6];
					iv[15] = publicKeyToken[7];
				}

				// This runs over the IV's 16 bytes, so only the first half of the 32-byte key
				// takes the token bytes.
				for (int i = 0; i < iv.Length; i++)
				{
					key[i] = (byte)(key[i] ^ iv[i]);
				}

				// The block cipher pass runs only when the offset argument is -1, and its output
				// becomes the input to the word stream.
				if (a == -1)
				{
					SymmetricAlgorithm algorithm = Fu0hXoi7j();
					algorithm.Mode = CipherMode.CBC;
					ICryptoTransform decryptor = algorithm.CreateDecryptor(key, iv);
					MemoryStream output = new MemoryStream();
					CryptoStream cryptoStream = new CryptoStream(output, decryptor, CryptoStreamMode.Write);
					cryptoStream.Write(data, 0, data.Length);
					cryptoStream.FlushFinalBlock();
					mi0uwqMbS = output.ToArray();
					output.Close();
					cryptoStream.Close();
					binaryReader.Close();
					data = mi0uwqMbS;
				}

				int remainder = data.Length % 4;
				int blockCount = data.Length / 4;
				byte[] decoded = new byte[data.Length];
				// With a 32-byte key there are 8 key words, so block n uses key word n % 8.
				int keyWordCount = key.Length / 4;
				uint state = 0u;
				uint keyWord = 0u;
				uint word = 0u;
				if (remainder > 0)
				{
					blockCount++;
				}

				for (int block = 0; block < blockCount; block++)
				{
					int keyIndex = block % keyWordCount;
					int offset = block * 4;
					uint keyOffset = (uint)(keyIndex * 4);
					// Key words are read little-endian, the same order as the data words.
					keyWord = (uint)key[keyOffset + 3u] << 24 | (uint)key[keyOffset + 2u] << 16 | (uint)key[keyOffset + 1u] << 8 | key[keyOffset];
					uint mask = 255u;
					int shift = 0;

					if (block == blockCount - 1 && remainder > 0)
					{
						word = 0u;
						// The state carries over from block to block, so each block's mask depends
						// on every earlier key word.
						state += keyWord;
						for (int tail = 0; tail < remainder; tail++)
						{
							if (tail > 0)
							{
								word <<= 8;
							}
							// Tail bytes are taken from the end backwards. For a remainder of 3
							// the word is d[n-1]<<16 | d[n-2]<<8 | d[n-3].
							word |= data[data.Length - (1 + tail)];
						}

						state = MixState(state);
						uint value = state ^ word;
						for (int position = 0; position < remainder; position++)
						{
							if (position > 0)
							{
								mask <<= 8;
								shift += 8;
							}
							decoded[offset + position] = (byte)((value & mask) >> shift);
						}
					}
					else
					{
						state += keyWord;
						word = (uint)data[offset + 3] << 24 | (uint)data[offset + 2] << 16 | (uint)data[offset + 1] << 8 | data[offset];
						state = MixState(state);
						uint value = state ^ word;
						decoded[offset] = (byte)(value & 255u);
						decoded[offset + 1] = (byte)((value & 65280u) >> 8);
						decoded[offset + 2] = (byte)((value & 16711680u) >> 16);
						decoded[offset + 3] = (byte)((value & 4278190080u) >> 24);
					}
				}

				mi0uwqMbS = decoded;
			}

			// Each entry is a 4-byte little-endian length followed by that many UTF-16LE bytes.
			// This read sits outside the try block, so a bad offset throws instead of returning an
			// empty string.
			int length = BitConverter.ToInt32(mi0uwqMbS, a);
			try
			{
				byte[] bytes = new byte[length];
				Array.Copy(mi0uwqMbS, a + 4, bytes, 0, length);
				return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
			}
			catch
			{
				return "";
			}
		}

		private static uint MixState(uint value)
		{
			// All arithmetic here wraps modulo 2^32 on purpose.
			unchecked
			{
				uint first = 130923582u;
				uint second = 1624890738u;
				uint third;
				uint result = value;
				uint fourth = 33852226u;
				uint fifth = 628818131u;

				third = first + fourth + first;
				fourth = 322u * (fourth & 0x1FFFFFu) - (fourth >> 21);
				third = 704u * (third & 0x1FFFFFu) - (third >> 21);
				first = 31457u * first + second;

				uint rotated = ((first << 10) | (first >> 22)) + third;
				uint low = rotated & 0x00FF00FFu;
				rotated &= 0xFF00FF00u;
				first = (rotated >> 8) | (low << 8);

				fourth += third;

				uint nibbles = ((fifth << 5) | (fifth >> 27)) + third;
				uint lowNibbles = nibbles & 0x0F0F0F0Fu;
				nibbles &= 0xF0F0F0F0u;
				fifth = (nibbles >> 4) | (lowNibbles << 4);

				result ^= result >> 11;
				result += first;
				result ^= result << 17;
				result += fourth;
				result ^= result >> 13;
				result += fifth;
				result = (((fourth << 6) + fourth) ^ fourth) + result;

				return value + result;
			}
		}
	}
}
