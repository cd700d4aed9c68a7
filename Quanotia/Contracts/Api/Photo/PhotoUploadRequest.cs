/*
 * Input for uploading a photo: the new photo's id, an optional id of an earlier photo, the image
 * Stream and what it features. The stream is only held here, so the caller owns its lifetime.
 */
using System;
using System.IO;

namespace Quanotia.Contracts.Api.Photo {
    public class PhotoUploadRequest {
        public PhotoUploadRequest(Guid newId, Guid? previousPhotoId, Stream photo, PhotoFeaturingEnum featuring) {
            NewId = newId;
            PreviousPhotoId = previousPhotoId;
            Photo = photo;
            Featuring = featuring;
        }

        public Guid NewId { get; }
        public Guid? PreviousPhotoId { get; }
        public Stream Photo { get; }
        public PhotoFeaturingEnum Featuring { get; }
    }
}
