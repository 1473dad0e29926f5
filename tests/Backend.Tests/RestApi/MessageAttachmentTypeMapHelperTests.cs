using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Helpers;

namespace Backend.Tests.RestApi;

public class MessageAttachmentTypeMapHelperTests
{
    [Fact]
    public void Mime_type_maps_to_its_kind_and_back_to_one_representative_type()
    {
        var kind = MessageAttachmentTypeMapHelper.GetMessageAttachmentType("Image/JPEG");

        Assert.Equal(RestApiMessageAttachmentTypeEnum.Image, kind);
        Assert.Equal("image/png", MessageAttachmentTypeMapHelper.GetMimeType(kind));
    }

    [Fact]
    public void Unknown_mime_type_is_a_plain_file_sent_as_octet_stream()
    {
        var kind = MessageAttachmentTypeMapHelper.GetMessageAttachmentType("application/zip");

        Assert.Equal(RestApiMessageAttachmentTypeEnum.File, kind);
        Assert.Equal("application/octet-stream", MessageAttachmentTypeMapHelper.GetMimeType(kind));
    }
}
