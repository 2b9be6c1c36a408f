using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Torritix.Client.Framework.AutoUpdate.Common;
using Torritix.Client.Framework.AutoUpdate.Interfaces;
using Xunit;

namespace Torritix.Client.Framework.AutoUpdate.Common.Tests
{
    public class ExtensionUtilsTests
    {
        [Fact]
        public void UrlsAreJoinedValidatedAndCheckedForHttps()
        {
            Assert.Equal("https://host/a/b/c.xml", "https://host/".Combine("/a\\", "b/", "\\c.xml"));
            Assert.Equal("", "https://host".Combine());
            Assert.True("https://host/a".IsValidUrl());
            Assert.False("a/b".IsValidUrl());
            Assert.True("https://host/a".IsSecure());
            Assert.False("http://host/a".IsSecure());
        }

        [Fact]
        public void StringsLoseWhiteSpaceAndCompareIgnoringCase()
        {
            Assert.Equal("abc", " a\tb\r\nc ".RemoveWhiteSpace());
            Assert.True("Tag".IsEqualTo("tAG"));
            Assert.False("Tag".IsEqualTo("Tags"));
            Assert.False(" ".IsEqualTo(" "));
        }

        [Fact]
        public void AddRangeEnqueuesInOrder()
        {
            var queue = new Queue<int>(new[] { 1 });
            queue.AddRange(new[] { 2, 3 });
            Assert.Equal(new[] { 1, 2, 3 }, queue.ToArray());
        }

        [Fact]
        public void ExecutionInfoComesBackWholeThroughBytes()
        {
            var job = new ExecutionInfo
            {
                FilePath = @"C:\Downloads\setup.msi", HashType = HashType.Sha256, Hash = "ab12", Architecture = Architecture.X64,
                Arguments = "/qn", RebootRequired = 1, UnsupportedPlatform = 2, SnoozeNagFrequency = 3, MaxSnoozes = 4,
                ForceRebootTime = 5, RebootEnabled = true, Success = 6
            };

            var copy = job.ToByteArray().FromByteArray<ExecutionInfo>();

            foreach (var property in typeof(ExecutionInfo).GetProperties())
            {
                Assert.Equal(property.GetValue(job), property.GetValue(copy));
            }
            Assert.Null(((ExecutionInfo)null).ToByteArray());
            Assert.Throws<ArgumentNullException>(() => ((byte[])null).FromByteArray<ExecutionInfo>());
        }

        [Fact]
        public void EntropyIsSha256Applied2619TimesToUtf8Bytes()
        {
            var expected = Encoding.UTF8.GetBytes("m\u00e4chine");
            using (var sha256 = SHA256.Create())
            {
                for (var i = 0; i < 2619; i++)
                {
                    expected = sha256.ComputeHash(expected);
                }
            }

            var entropy = "m\u00e4chine".GetEntropy();

            Assert.Equal(32, entropy.Length);
            Assert.Equal(expected, entropy);
            Assert.False(entropy.SequenceEqual("machine".GetEntropy()));
        }
    }
}
