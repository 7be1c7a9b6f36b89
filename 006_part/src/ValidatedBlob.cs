/*
 * Holds a byte array with an offset, three descriptive strings and an optional predicate over
 * bytes, all exposed as plain settable properties. Nothing here checks the offset against the
 * array or runs the predicate.
 */
using System;


public class ValidatedBlob
{

 private byte[] data;

 private int offset;

 private string title;

 private string label;

 private string kind;

 private Func<byte[], bool> validator;

 public byte[] Data
 {
  get
  {
   return this.data;
  }
  set
  {
   this.data = value;
  }
 }

 public int Offset
 {
  get
  {
   return this.offset;
  }
  set
  {
   this.offset = value;
  }
 }

 public string Title
 {
  get
  {
   return this.title;
  }
  set
  {
   this.title = value;
  }
 }

 public string Label
 {
  get
  {
   return this.label;
  }
  set
  {
   this.label = value;
  }
 }

 public string Kind
 {
  get
  {
   return this.kind;
  }
  set
  {
   this.kind = value;
  }
 }

 public Func<byte[], bool> Validator
 {
  get
  {
   return this.validator;
  }
  set
  {
   this.validator = value;
  }
 }

 /// <summary>
 /// Validator defaults to null, so callers must test it before invoking it. Data keeps the same
 /// array reference, so later changes to that array show through Data.
 /// </summary>
 public ValidatedBlob(byte[] data, int offset, string title, string label, string kind, Func<byte[], bool> validator = null)
 {
  this.Data = data;
  this.Offset = offset;
  this.Title = title;
  this.Label = label;
  this.Kind = kind;
  this.Validator = validator;
 }
}
