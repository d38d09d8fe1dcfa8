/*
 * Builds dictionary servers keyed by uint for protobuf message types, using get_new_uint to give
 * fresh ids from 1. One builder seeds the server with messages read from a file. The other stores
 * mutable messages and exposes them as immutable ones through as_type.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using briribex.api;

namespace briribex.utils.proto
{
  static class ProtoBufDictionaryServer
  {

    public static IDictionaryServer<uint, T> create_from_local_file<T>(
      Func<T, uint> get_id,
      Func<T, uint, T> set_id)
      where T : IMessage<T>, new()
    {
      return create_from_local_file(
        get_id: get_id,
        set_id: set_id,
        file_path: FileStreamHelper.ProtoHelper<T>.default_file_path);
    }

    public static IDictionaryServer<uint, T> create_from_local_file<T>(
      Func<T, uint> get_id,
      Func<T, uint, T> set_id,
      string file_path)
      where T : IMessage<T>, new()
    {
      // ToDictionaryCrushed keys the read messages by id, and the resulting dictionary becomes the
      // server's live map.
      var init = FileStreamHelper.ReadProtos<T>(file_path, true).ToDictionaryCrushed(get_id);
      return DictionaryServer.create(
        get_id: get_id,
        set_id: set_id,
        get_new_id: DictionaryServer.get_new_uint<T>,
        init: init);
    }


    public static IDictionaryServer<uint, TImmutable> create_mutable_immutable_server<TMutable, TImmutable>(
      Func<TMutable, uint> get_id,
      Func<TMutable, uint, TMutable> set_id,
      Func<TImmutable, TMutable> to_mutable,
      Func<TMutable, TImmutable> to_immutable)
      where TMutable: IMessage<TMutable>, new()
      where TImmutable: IImmutableMessage
    {
      // Callers work only with TImmutable values; each write is turned back into a mutable message
      // for storage, and each snapshot is converted to immutable values for readers.
      return DictionaryServer
        .create(
          get_id: get_id,
          set_id: set_id,
          get_new_id: DictionaryServer.get_new_uint<TMutable>)
        .as_type(
        convert: to_immutable,
        convert_back: to_mutable);
    }

  }

}
