using System;
using System.Linq;
using Launcher.News;
using Xunit;

namespace Launcher.Tests
{
    public class DeveloperNewsTests
    {
        [Fact]
        public void ParsesPostsWithTitlesAndAuthors()
        {
            const string json = @"[
              {""id"": 1, ""title"": ""Update 1.25"", ""content"": ""<p>Patch notes</p>"", ""Author"": {""name"": ""Eugen"", ""role"": ""Producer""}},
              {""id"": 2, ""title"": ""Status Report"", ""content"": ""<p>Hello</p>"", ""Author"": {""name"": ""Adam""}}
            ]";

            var posts = new DeveloperNewsJsonDeserializer().Parse(json).ToList();

            Assert.Equal(new[] { "Update 1.25", "Status Report" }, posts.Select(p => p.Title));
            Assert.Equal(new[] { "Eugen", "Adam" }, posts.Select(p => p.Author.Name));
            Assert.Equal(2, posts[1].Id);
        }

        [Fact]
        public void MalformedTextFails()
        {
            Assert.ThrowsAny<Exception>(() => new DeveloperNewsJsonDeserializer().Parse("[{\"id\": 1, \"title\": ").ToList());
        }
    }
}
