/*
 * Read-only shapes for returning installation photos. Each descriptor holds a photo's id, full and
 * thumbnail Uris, what it features and its creation Instant. The response wraps a sequence of
 * descriptors and keeps the enumerable it is given, so a lazily built sequence is evaluated again
 * on each read.
 */
using System;
using System.Collections.Generic;
using NodaTime;

namespace Quanotia.Contracts.Api.Photo {
    public class InstallationPhotoDescriptorDto {
        public InstallationPhotoDescriptorDto(Guid id, Uri uri, Uri thumbnailUri, PhotoFeaturingEnum featuring, Instant dateCreated) {
            Id = id;
            Uri = uri;
            ThumbnailUri = thumbnailUri;
            Featuring = featuring;
            DateCreated = dateCreated;
        }

        public Guid Id { get; }
        public PhotoFeaturingEnum Featuring { get; }
        public Instant DateCreated { get; }
        public Uri Uri { get; }
        public Uri ThumbnailUri { get; }
    }

    public class InstallationPhotoResponseDto
    {
        public InstallationPhotoResponseDto(IEnumerable<InstallationPhotoDescriptorDto> photos)
        {
            Photos = photos;
        }
        public IEnumerable<InstallationPhotoDescriptorDto> Photos { get; }
    }
}
