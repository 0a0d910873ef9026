/*
 * Stand-in for FramecasterThumbnail.dll, the native library MireNia's ProcessThumbnail calls
 * (the original is not in the repo and nothing serves it). Grabbing a frame is a renderer's work,
 * so CaptureThumbnail writes a blank placeholder image; GetVideoLength reads a WMV/ASF clip's
 * length from its header.
 *
 * Windows:  cl /LD FramecasterThumbnail.c    (FramecasterThumbnail.dll, beside MireNia.exe)
 * Linux:    cc -shared -fPIC -o libFramecasterThumbnail.so FramecasterThumbnail.c
 */
#include <stdio.h>
#include <string.h>

#ifdef _WIN32
#define EXPORT __declspec(dllexport)
#define CALL __stdcall
#else
#define EXPORT __attribute__((visibility("default")))
#define CALL
#endif

/* A 160x120 grey PNG. */
static const unsigned char blank_png[] = {
    0x89, 0x50, 0x4e, 0x47, 0x0d, 0x0a, 0x1a, 0x0a, 0x00, 0x00, 0x00, 0x0d, 0x49, 0x48, 0x44, 0x52,
    0x00, 0x00, 0x00, 0xa0, 0x00, 0x00, 0x00, 0x78, 0x08, 0x00, 0x00, 0x00, 0x00, 0x50, 0xc9, 0xa6,
    0xb3, 0x00, 0x00, 0x00, 0x65, 0x49, 0x44, 0x41, 0x54, 0x78, 0xda, 0xed, 0xce, 0x31, 0x01, 0x00,
    0x00, 0x0c, 0x02, 0x20, 0xa3, 0x1b, 0xdd, 0x10, 0x7b, 0x76, 0x40, 0x02, 0xd2, 0xe7, 0x22, 0x28,
    0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28,
    0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28,
    0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28,
    0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28,
    0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x28, 0x78, 0x37, 0x39, 0xeb, 0x82, 0x2c, 0x06, 0x01,
    0x2e, 0x53, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4e, 0x44, 0xae, 0x42, 0x60, 0x82
};

/* ASF Header Object and File Properties Object GUIDs, as they are stored in the file. */
static const unsigned char asf_header_guid[16] = {
    0x30, 0x26, 0xb2, 0x75, 0x8e, 0x66, 0xcf, 0x11, 0xa6, 0xd9, 0x00, 0xaa, 0x00, 0x62, 0xce, 0x6c
};
static const unsigned char asf_file_properties_guid[16] = {
    0xa1, 0xdc, 0xab, 0x8c, 0x47, 0xa9, 0xcf, 0x11, 0x8e, 0xe4, 0x00, 0xc0, 0x0c, 0x20, 0x53, 0x65
};

static unsigned long long little_endian(const unsigned char *bytes, int count)
{
    unsigned long long value = 0;
    while (count--)
        value = value << 8 | bytes[count];
    return value;
}

/* Writes the placeholder at outputPath; 0 on success, nonzero when the video or the output
   can't be opened. */
EXPORT int CALL CaptureThumbnail(const char *videoPath, const char *outputPath)
{
    FILE *video, *output;
    size_t written;

    video = fopen(videoPath, "rb");
    if (video == NULL)
        return 1;
    fclose(video);

    output = fopen(outputPath, "wb");
    if (output == NULL)
        return 2;
    written = fwrite(blank_png, 1, sizeof blank_png, output);
    fclose(output);
    return written == sizeof blank_png ? 0 : 3;
}

/* The clip's length in seconds: the File Properties Object's play duration (100 ns units) less
   its preroll (milliseconds); 0 when the file isn't ASF or has no such object. */
EXPORT long long CALL GetVideoLength(const char *videoPath)
{
    unsigned char object[104];
    unsigned long long size;
    unsigned long objects, i;
    long long seconds = 0;
    FILE *video = fopen(videoPath, "rb");

    if (video == NULL)
        return 0;
    if (fread(object, 1, 30, video) == 30 && memcmp(object, asf_header_guid, 16) == 0)
    {
        objects = (unsigned long)little_endian(object + 24, 4);
        for (i = 0; i < objects && fread(object, 1, 24, video) == 24; i++)
        {
            size = little_endian(object + 16, 8);
            if (memcmp(object, asf_file_properties_guid, 16) == 0)
            {
                if (size >= sizeof object && fread(object + 24, 1, 80, video) == 80)
                    seconds = ((long long)(little_endian(object + 64, 8) / 10000) - (long long)little_endian(object + 80, 8)) / 1000;
                break;
            }
            if (size < 24 || fseek(video, (long)(size - 24), SEEK_CUR) != 0)
                break;
        }
    }
    fclose(video);
    return seconds;
}
