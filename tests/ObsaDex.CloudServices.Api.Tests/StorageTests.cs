using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemWrapper;
using Xunit;

namespace ObsaDex.CloudServices.Api.Tests
{
    public class StorageTests : IClassFixture<Cloud>
    {
        readonly Cloud _cloud;
        public StorageTests(Cloud cloud) { _cloud = cloud; }

        StorageClient Client(CloudServer.Account user) =>
            new StorageClient(_cloud.Http, _cloud.As(user), _cloud.Url) { ChunkSize = 5, ChunksPerRequest = 2 };

        static byte[] Data(int length) => Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();

        [Fact]
        public async Task FileOfSeveralChunksIsUploadedCompletedCopiedHandedOnAndDeleted()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Data(23));
            var client = Client(_cloud.Ann);
            try
            {
                var uploaded = await client.UploadAndCompleteAsync(path, new FileWrap());

                Assert.True(uploaded.IsComplete);
                Assert.Equal(5, uploaded.UploadedChunks.Count);
                Assert.Equal(Data(23), await _cloud.Http.GetByteArrayAsync(uploaded.ContentUri));

                var copyId = await client.CopyFileAsync(uploaded.FileId);
                var copy = await client.GetFileMetadataAsync(copyId, DateTime.UtcNow.AddHours(1));
                Assert.Equal(Data(23), await _cloud.Http.GetByteArrayAsync(copy.ContentUri));

                var handedOn = await client.ChangeFileOwnerAsync(copyId, _cloud.Bob.ObsaDexId);
                Assert.Equal(_cloud.Bob.ObsaDexId, handedOn.OwnerObsaDexId);
                Assert.Equal(_cloud.Bob.ObsaDexId, (await Client(_cloud.Bob).GetFileMetadataAsync(copyId)).OwnerObsaDexId);

                await client.DeleteFileAsync(uploaded.FileId);
                await Assert.ThrowsAsync<InvalidCloudFileException>(() => client.GetFileMetadataAsync(uploaded.FileId));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public async Task MissingChunksReportedOnCompleteCanBeResent()
        {
            var client = Client(_cloud.Ann);
            var data = Data(12);
            var id = (await client.NewUploadAsync("partial.bin")).FileId;
            var expected = await client.UploadFileChunksAsync(new MemoryStream(data, 0, 12), "partial.bin", CancellationToken.None, id);
            expected.Add(new ChunkMetadata { Index = 3, SizeInBytes = 3 });

            var missing = await Assert.ThrowsAsync<MissingChunksException>(() => client.CompleteAsync("partial.bin", id, expected));
            Assert.Equal(new long[] { 3 }, missing.MissingChunks.Select(c => c.Index));

            await client.StorageApi.UploadFileChunkAsync(id, 3, new MemoryStreamWrap(new byte[] { 1, 2, 3 }), 3);
            var done = await client.CompleteAsync("partial.bin", id, expected);

            Assert.Equal(data.Concat(new byte[] { 1, 2, 3 }), await _cloud.Http.GetByteArrayAsync(done.ContentUri));
        }

        [Fact]
        public async Task StatusesAreTranslated()
        {
            var mine = await Client(_cloud.Ann).NewUploadAsync("mine.bin");
            var stranger = new ExistingTokenPairAccessTokenProvider(_cloud.Legacy(), _cloud.Http,
                new ObsaDexAccessToken { AccessToken = "eyJhbGciOiJub25lIn0.e30.", ExpiresIn = 3600, CreationTime = DateTime.Now });

            await Assert.ThrowsAsync<UnauthorizedException>(() => new StorageClient(_cloud.Http, stranger, _cloud.Url).GetFileMetadataAsync(mine.FileId));
            await Assert.ThrowsAsync<ForbiddenException>(() => Client(_cloud.Bob).GetFileMetadataAsync(mine.FileId));
            await Assert.ThrowsAsync<InvalidCloudFileException>(() => Client(_cloud.Ann).GetFileMetadataAsync("no-such-file"));
            await Assert.ThrowsAsync<RequestFormatException>(() => Client(_cloud.Ann).ChangeFileOwnerAsync(mine.FileId, "nobody"));
        }

        async Task<FileMetadata> UploadAsync(string name)
        {
            return await Client(_cloud.Ann).UploadAndCompleteAsync(new MemoryStream(Data(9)), name);
        }

        [Fact]
        public async Task FileMetadataIsSetAndReadOneByOneAndInBatch()
        {
            var file = await UploadAsync("clip.mp4");
            var api = new FileMetadataApi(_cloud.As(_cloud.Ann), new Uri(_cloud.Url), _cloud.Http);

            await api.SetAsync(file.FileId, new[] { new MetadataEntry { Name = "title", Value = "Clip" } });
            var one = await api.GetAsync(file.FileId);
            var batch = await api.GetAsync(new[] { file.FileId, "no-such-file" });
            await api.UpdateFromXmpAsync(file.FileId, file.FileId);

            Assert.Equal("Clip", one.Metadata.Single(m => m.Name == "title").Value);
            Assert.True(one.IsReady);
            Assert.Equal(file.FileId, batch.Single().Id);
            await Assert.ThrowsAsync<Apis.Exceptions.IdNotFoundException>(() => api.GetAsync("no-such-file"));
        }

        [Fact]
        public async Task ThumbnailIsCreatedBesideTheContentAndReportsReady()
        {
            var file = await UploadAsync("movie.mp4");
            var api = new ThumbnailApi(new Uri(_cloud.Url), new Uri(_cloud.Url), _cloud.As(_cloud.Ann), _cloud.Http);

            var thumbnail = await api.CreateThumbnailAsync(file.FileId, new ThumbnailRequestInfo("poster.png") { Folder = "thumbs" });
            var notMade = await api.GetThumbnailAsync(file.FileId, "thumbs", "other.png");

            Assert.EndsWith($"/blobs/{file.FileId}/thumbs/poster.png", thumbnail.Url);
            Assert.True(await thumbnail.IsReadyAsync(_cloud.Http));
            Assert.False(await notMade.IsReadyAsync(_cloud.Http));
        }
    }
}
