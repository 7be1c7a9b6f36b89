/*
 * Describes one recognizable file type: the byte pattern expected at Offset, the MIME type,
 * extension and description reported on a match, and an optional Validator that must also accept
 * the whole file.
 */
using System;

public class FileSignature
{
    public byte[] Signature { get; set; }
    public int Offset { get; set; }
    public string Extension { get; set; }
    public string Description { get; set; }
    public string MimeType { get; set; }

    public Func<byte[], bool> Validator { get; set; }

    public FileSignature(byte[] signature, int offset, string mimeType, string extension, string description, Func<byte[], bool> validator = null)
    {
        Signature = signature;
        Offset = offset;
        MimeType = mimeType;
        Extension = extension;
        Description = description;
        Validator = validator;
    }
}
