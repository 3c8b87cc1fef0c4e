/*
 * The base upload state, which holds the upload each state acts on.
 */
namespace  Chopin.Business.Transfers.States.Uploads {

    public abstract class UploadState : BaseState {
        protected FileUpload _fileUpload;

        public UploadState(FileUpload fileUpload) {
            _fileUpload = fileUpload;
        }
    }
}
