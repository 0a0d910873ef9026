/*
 * Declares managed bindings for a COM video-conversion component: dispatch interfaces and coclass
 * wrappers for a creator object, codecs and profiles, the OLE stream interfaces and structs they
 * reference, and the plumbing that turns the creator's COM events into .NET events. The runtime
 * routes calls on the extern members of the ...Class types to the COM object by their DispIds.
 * Subscribing to a creator event goes through _IWMVCreatorObjEvents_EventProvider. On first use it
 * finds the connection point for _IWMVCreatorObjEvents, then advises one sink helper per handler
 * and keeps the helpers in one shared list so they can be unadvised on removal or disposal. Each
 * sink helper forwards incoming COM calls to the single delegate it holds.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace WMVCreatorLib
{
	/// <summary>
	/// Each delegate mirrors the signature of the matching method on _IWMVCreatorObjEvents, so a
	/// sink helper can pass its arguments straight through.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IWMVCreatorObjEvents_OnAboutToRunEventHandler();
	[ComVisible(false)]
	public delegate void _IWMVCreatorObjEvents_OnCompleteEventHandler();
	[ComVisible(false)]
	public delegate void _IWMVCreatorObjEvents_OnErrorEventHandler([In] int Number, [In, MarshalAs(UnmanagedType.BStr)] string Message);
	/// <summary>
	/// The handler reports progress back to the COM caller through the out parameter, so it must
	/// assign Progress before returning.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IWMVCreatorObjEvents_Fire_OnProgressEventHandler(out double Progress);

	/// <summary>
	/// Because of CoClass, "new WMVCreatorObj()" creates a WMVCreatorObjClass instance. One
	/// reference can then call the dispatch members and also subscribe to the events, since the
	/// interface joins IWMVCreatorObj with the event interface.
	/// </summary>
	[CoClass(typeof(WMVCreatorObjClass))]
	[ComImport, Guid("21D5CEA3-6298-450F-ABBD-F5566CD57CBE")]
	public interface WMVCreatorObj : IWMVCreatorObj, _IWMVCreatorObjEvents_Event
	{
	}

	/// <summary>
	/// With CoClass, "new WMVCodec()" creates a WMVCodecClass; the GUID is the same as IWMVCodec's.
	/// </summary>
	[CoClass(typeof(WMVCodecClass))]
	[ComImport, Guid("EB8A1C61-12BB-4743-A0A7-26E988A6737D")]
	public interface WMVCodec : IWMVCodec
	{
	}

	/// <summary>
	/// With CoClass, "new WMVProfile()" creates a WMVProfileClass; the GUID is the same as
	/// IWMVProfile's.
	/// </summary>
	[CoClass(typeof(WMVProfileClass))]
	[ComImport, Guid("DF9B686E-1B46-4253-8198-32ACE3DA530F")]
	public interface WMVProfile : IWMVProfile
	{
	}

	/// <summary>
	/// The COM object fires these through IDispatch by DispId, so the ids 1 to 4 must stay as they
	/// are for calls to reach the right sink method.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("4A79B56A-8C4D-438E-A5B7-B9055841893A")]
	public interface _IWMVCreatorObjEvents
	{
		[DispId(1)]
		void OnAboutToRun();
		[DispId(2)]
		void OnComplete();
		[DispId(3)]
		void OnError([In] int Number, [In, MarshalAs(UnmanagedType.BStr)] string Message);
		[DispId(4)]
		void Fire_OnProgress(out double Progress);
	}

	/// <summary>
	/// The .NET events over _IWMVCreatorObjEvents; subscribing advises a sink through the event
	/// provider.
	/// </summary>
	[ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(_IWMVCreatorObjEvents), typeof(_IWMVCreatorObjEvents_EventProvider))]
	public interface _IWMVCreatorObjEvents_Event
	{
		event _IWMVCreatorObjEvents_OnAboutToRunEventHandler OnAboutToRun;
		event _IWMVCreatorObjEvents_OnCompleteEventHandler OnComplete;
		event _IWMVCreatorObjEvents_OnErrorEventHandler OnError;
		event _IWMVCreatorObjEvents_Fire_OnProgressEventHandler Fire_OnProgress;
	}

	/// <summary>
	/// In COM interop an interface does not inherit its base's vtable slots, so the two
	/// ISequentialStream methods are redeclared with new. They come first so the slot order matches
	/// the native IStream, and reordering any member would shift every later call.
	/// </summary>
	[ComImport, Guid("0000000C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IStream : ISequentialStream
	{
		new void RemoteRead(out byte pv, [In] uint cb, out uint pcbRead);
		new void RemoteWrite([In] ref byte pv, [In] uint cb, out uint pcbWritten);
		void RemoteSeek([In] _LARGE_INTEGER dlibMove, [In] uint dwOrigin, out _ULARGE_INTEGER plibNewPosition);
		void SetSize([In] _ULARGE_INTEGER libNewSize);
		void RemoteCopyTo([In, MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] _ULARGE_INTEGER cb, out _ULARGE_INTEGER pcbRead, out _ULARGE_INTEGER pcbWritten);
		void Commit([In] uint grfCommitFlags);
		void Revert();
		void LockRegion([In] _ULARGE_INTEGER libOffset, [In] _ULARGE_INTEGER cb, [In] uint dwLockType);
		void UnlockRegion([In] _ULARGE_INTEGER libOffset, [In] _ULARGE_INTEGER cb, [In] uint dwLockType);
		void Stat(out tagSTATSTG pstatstg, [In] uint grfStatFlag);
		void Clone([MarshalAs(UnmanagedType.Interface)] out IStream ppstm);
	}

	/// <summary>
	/// Its two methods fill the first vtable slots after IUnknown, which is why IStream repeats
	/// them at its start.
	/// </summary>
	[ComImport, Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISequentialStream
	{
		void RemoteRead(out byte pv, [In] uint cb, out uint pcbRead);
		void RemoteWrite([In] ref byte pv, [In] uint cb, out uint pcbWritten);
	}

	/// <summary>
	/// ComSourceInterfaces takes a null-separated list ending in a double null and names the event
	/// interface. The extern members have no managed body; the runtime sends each call to the COM
	/// object created from this CLSID.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), ClassInterface(ClassInterfaceType.None), Guid("08F9E5A7-08F6-44FE-9291-016AF4EEE756"), ComSourceInterfaces("WMVCreatorLib._IWMVCreatorObjEvents\0\0")]
	public class WMVCreatorObjClass : IWMVCreatorObj, WMVCreatorObj, _IWMVCreatorObjEvents_Event
	{
		[DispId(1)]
		public virtual extern void StartConversion();

		[DispId(2)]
		public virtual extern void StopConversion();

		[DispId(5)]
		public virtual extern void LoadSystemProfiles();

		[DispId(8)]
		public virtual extern void LoadSystemCodecs();

		[DispId(10)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern WMVCodec get_VideoCodec([In] int Index);

		/// <summary>
		/// get_Profile and set_Profile share DispId 15 as the getter and putter of one indexed
		/// property, so the two must keep the same id.
		/// </summary>
		[DispId(15)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern WMVProfile get_Profile([In] int Index);

		[DispId(15)]
		public virtual extern void set_Profile([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] WMVProfile pVal);

		[DispId(16)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern WMVCodec get_AudioCodec([In] int Index);

		[DispId(20)]
		public virtual extern void SetScreenWindow([In] uint hWnd);

		/// <summary>
		/// Both points are 64-bit values passed by value.
		/// </summary>
		[DispId(22)]
		public virtual extern void SetStartAndEndPoints([In] long iStart, [In] long iEnd);

		/// <summary>
		/// Write-only; the managed string is passed to COM as a BSTR.
		/// </summary>
		[DispId(3)]
		public virtual extern string InputFile { [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(4)]
		public virtual extern string OutputFile { [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(6)]
		public virtual extern double Duration { get; }

		[DispId(7)]
		public virtual extern double Progress { get; }

		/// <summary>
		/// The only property here with both a getter and a setter; the profile crosses as a COM
		/// interface pointer in both directions.
		/// </summary>
		[DispId(9)]
		public virtual extern WMVProfile ConversionProfile { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }

		[DispId(11)]
		public virtual extern int OverlayLogo { [param: In] set; }

		/// <summary>
		/// These extern events are served through the event provider named by ComEventInterface on
		/// _IWMVCreatorObjEvents_Event, not by the COM class itself.
		/// </summary>
		public virtual extern event _IWMVCreatorObjEvents_OnAboutToRunEventHandler OnAboutToRun;
		public virtual extern event _IWMVCreatorObjEvents_OnCompleteEventHandler OnComplete;
		public virtual extern event _IWMVCreatorObjEvents_OnErrorEventHandler OnError;
		public virtual extern event _IWMVCreatorObjEvents_Fire_OnProgressEventHandler Fire_OnProgress;
	}

	/// <summary>
	/// Dual interface with the same DispIds as WMVCreatorObjClass; the ids of the two declarations
	/// must stay in step.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("21D5CEA3-6298-450F-ABBD-F5566CD57CBE")]
	public interface IWMVCreatorObj
	{
		[DispId(1)]
		void StartConversion();

		[DispId(2)]
		void StopConversion();

		[DispId(5)]
		void LoadSystemProfiles();

		[DispId(8)]
		void LoadSystemCodecs();

		[DispId(10)]
		[return: MarshalAs(UnmanagedType.Interface)]
		WMVCodec get_VideoCodec([In] int Index);

		[DispId(15)]
		[return: MarshalAs(UnmanagedType.Interface)]
		WMVProfile get_Profile([In] int Index);

		[DispId(15)]
		void set_Profile([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] WMVProfile pVal);

		[DispId(16)]
		[return: MarshalAs(UnmanagedType.Interface)]
		WMVCodec get_AudioCodec([In] int Index);

		[DispId(20)]
		void SetScreenWindow([In] uint hWnd);

		[DispId(22)]
		void SetStartAndEndPoints([In] long iStart, [In] long iEnd);

		[DispId(3)]
		string InputFile { [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(4)]
		string OutputFile { [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(6)]
		double Duration { get; }

		[DispId(7)]
		double Progress { get; }

		[DispId(9)]
		WMVProfile ConversionProfile { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }

		[DispId(11)]
		int OverlayLogo { [param: In] set; }
	}

	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("E6D6B1A3-E7F9-495B-BB7B-9720F47F49A2"), ClassInterface(ClassInterfaceType.None)]
	public class WMVCodecClass : IWMVCodec, WMVCodec
	{
		/// <summary>
		/// Fills all five out values in one call: four capability flags and an integer that is
		/// reported as well.
		/// </summary>
		[DispId(18)]
		public virtual extern void SupportedVBRModes(out bool CBR1Pass, out bool CBR2Pass, out bool VBR1Pass, out bool VBR2Pass, out int ConstrainValue);

		[DispId(20)]
		public virtual extern void LoadCodecFormats();
	}

	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EB8A1C61-12BB-4743-A0A7-26E988A6737D")]
	public interface IWMVCodec
	{
		[DispId(18)]
		void SupportedVBRModes(out bool CBR1Pass, out bool CBR2Pass, out bool VBR1Pass, out bool VBR2Pass, out int ConstrainValue);

		[DispId(20)]
		void LoadCodecFormats();
	}

	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("025ACABD-0116-495C-A72A-965D28E9B5E6"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class WMVProfileClass : IWMVProfile, WMVProfile
	{
		[DispId(16)]
		public virtual extern void CopyProfile([In, MarshalAs(UnmanagedType.Interface)] WMVProfile ProfileToCopy);

		/// <summary>
		/// The data string is marshaled as a BSTR.
		/// </summary>
		[DispId(18)]
		public virtual extern void LoadProfileByData([MarshalAs(UnmanagedType.BStr)] string strData);

		[DispId(19)]
		public virtual extern void LoadProfileFromFile([In, MarshalAs(UnmanagedType.BStr)] string FilePath);

		[DispId(20)]
		public virtual extern void ApplyProfileSettings();

		[DispId(1)]
		public virtual extern int VideoWidth { [param: In] set; }

		[DispId(2)]
		public virtual extern int VideoHeight { [param: In] set; }

		[DispId(3)]
		public virtual extern double Framerate { [param: In] set; }

		[DispId(4)]
		public virtual extern int VideoBitrate { [param: In] set; }

		[DispId(5)]
		public virtual extern int NumAudioChannels { [param: In] set; }

		[DispId(6)]
		public virtual extern int AudioBitsPerSample { [param: In] set; }

		[DispId(7)]
		public virtual extern int AudioSamplingRate { [param: In] set; }

		[DispId(8)]
		public virtual extern int AudioBitrate { [param: In] set; }

		[DispId(9)]
		public virtual extern bool VBR { [param: In] set; }

		[DispId(10)]
		public virtual extern bool Seekable { [param: In] set; }
	}

	[ComImport, Guid("DF9B686E-1B46-4253-8198-32ACE3DA530F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWMVProfile
	{
		[DispId(16)]
		void CopyProfile([In, MarshalAs(UnmanagedType.Interface)] WMVProfile ProfileToCopy);

		[DispId(18)]
		void LoadProfileByData([MarshalAs(UnmanagedType.BStr)] string strData);

		[DispId(19)]
		void LoadProfileFromFile([In, MarshalAs(UnmanagedType.BStr)] string FilePath);

		[DispId(20)]
		void ApplyProfileSettings();

		[DispId(1)]
		int VideoWidth { [param: In] set; }

		[DispId(2)]
		int VideoHeight { [param: In] set; }

		[DispId(3)]
		double Framerate { [param: In] set; }

		[DispId(4)]
		int VideoBitrate { [param: In] set; }

		[DispId(5)]
		int NumAudioChannels { [param: In] set; }

		[DispId(6)]
		int AudioBitsPerSample { [param: In] set; }

		[DispId(7)]
		int AudioSamplingRate { [param: In] set; }

		[DispId(8)]
		int AudioBitrate { [param: In] set; }

		[DispId(9)]
		bool VBR { [param: In] set; }

		[DispId(10)]
		bool Seekable { [param: In] set; }
	}

	/// <summary>
	/// The two 32-bit halves of one 64-bit time value, low part first. For example, high 1 and low
	/// 0 combine as (1 &lt;&lt; 32) | 0 = 4294967296.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct _FILETIME
	{
		public uint dwLowDateTime;
		public uint dwHighDateTime;
	}

	/// <summary>
	/// A single 64-bit unsigned field, so it marshals as one 8-byte value inside IStream calls and
	/// tagSTATSTG.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct _ULARGE_INTEGER
	{
		public ulong QuadPart;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct _LARGE_INTEGER
	{
		public long QuadPart;
	}

	/// <summary>
	/// The field order and types must match the native STATSTG layout, because the struct is filled
	/// by position when Stat returns.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct tagSTATSTG
	{
		/// <summary>
		/// The marshaller turns the native wide-string pointer into a managed string.
		/// </summary>
		[MarshalAs(UnmanagedType.LPWStr)]
		public string pwcsName;
		public uint type;
		public _ULARGE_INTEGER cbSize;
		public _FILETIME mtime;
		public _FILETIME ctime;
		public _FILETIME atime;
		public uint grfMode;
		public uint grfLocksSupported;
		public Guid clsid;
		public uint grfStateBits;
		public uint reserved;
	}

	/// <summary>
	/// Implements the event interface as the object advised on the connection point. The provider
	/// makes one instance per subscribed handler and sets only one of the four delegate fields, so
	/// the other three callbacks do nothing on that instance.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IWMVCreatorObjEvents_SinkHelper : _IWMVCreatorObjEvents
	{
		/// <summary>
		/// Cookie returned by Advise; Unadvise needs it to detach exactly this sink.
		/// </summary>
		public int m_dwCookie;
		public _IWMVCreatorObjEvents_OnAboutToRunEventHandler m_OnAboutToRunDelegate;
		public _IWMVCreatorObjEvents_OnCompleteEventHandler m_OnCompleteDelegate;
		public _IWMVCreatorObjEvents_OnErrorEventHandler m_OnErrorDelegate;
		public _IWMVCreatorObjEvents_Fire_OnProgressEventHandler m_Fire_OnProgressDelegate;

		public void OnAboutToRun()
		{
			if (m_OnAboutToRunDelegate != null)
				m_OnAboutToRunDelegate();
		}

		public void OnComplete()
		{
			if (m_OnCompleteDelegate != null)
				m_OnCompleteDelegate();
		}

		public void OnError(int Number, string Message)
		{
			if (m_OnErrorDelegate != null)
				m_OnErrorDelegate(Number, Message);
		}

		/// <summary>
		/// An out parameter must be assigned on every path, so with no handler the COM caller
		/// receives 0.
		/// </summary>
		public void Fire_OnProgress(out double Progress)
		{
			if (m_Fire_OnProgressDelegate != null)
				m_Fire_OnProgressDelegate(out Progress);
			else
				Progress = 0;
		}

		/// <summary>
		/// Internal, so only code in this assembly creates sinks; every field starts at its empty
		/// value until the provider fills in the cookie and one delegate.
		/// </summary>
		internal _IWMVCreatorObjEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnAboutToRunDelegate = null;
			m_OnCompleteDelegate = null;
			m_OnErrorDelegate = null;
			m_Fire_OnProgressDelegate = null;
		}
	}

	internal sealed partial class _IWMVCreatorObjEvents_EventProvider : _IWMVCreatorObjEvents_Event, IDisposable
	{
		/// <summary>
		/// Looks up the connection point by the source interface's GUID and starts an empty sink
		/// list. It runs whenever m_ConnectionPoint is null: on the first subscription and again
		/// after the last sink was removed.
		/// </summary>
		private void Init()
		{
			Guid guid = typeof(_IWMVCreatorObjEvents).GUID;

			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out m_ConnectionPoint);
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Each call advises a new sink, even for a handler already added. Adding the same handler
		/// twice therefore runs it twice per event, and each remove detaches only one of the two.
		/// </summary>
		public void add_OnAboutToRun(_IWMVCreatorObjEvents_OnAboutToRunEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();

				_IWMVCreatorObjEvents_SinkHelper helper = new _IWMVCreatorObjEvents_SinkHelper();

				// Advise runs before the helper is stored, so if it throws, the list is unchanged
				// and no cookie is kept.
				m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
				helper.m_OnAboutToRunDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			}
		}

		/// <summary>
		/// Searches the shared list for the first helper whose OnAboutToRun delegate equals the
		/// handler. Helpers made for other events hold null in that field and are skipped, and a
		/// handler that is not found changes nothing.
		/// </summary>
		public void remove_OnAboutToRun(_IWMVCreatorObjEvents_OnAboutToRunEventHandler handler)
		{
			lock (this)
			{
				// The list is null before any subscription and after the last sink was removed or
				// UnadviseAll ran.
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;

					for (int i = 0; i < count; i++)
					{
						_IWMVCreatorObjEvents_SinkHelper helper = (_IWMVCreatorObjEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (helper.m_OnAboutToRunDelegate != null && helper.m_OnAboutToRunDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							// count was read before RemoveAt, so 1 means the list is now empty
							// across all four events. For example, with one OnAboutToRun and one
							// OnError sink, count is 2 and the connection point stays. Only
							// removing the last sink releases it and nulls both fields, so the
							// next add calls Init again.
							if (count == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}

							// Stops after one match, so the loop never reads past the shortened
							// list and equal duplicates stay advised.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as add_OnAboutToRun; the handler goes into m_OnCompleteDelegate.
		/// </summary>
		public void add_OnComplete(_IWMVCreatorObjEvents_OnCompleteEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();

				_IWMVCreatorObjEvents_SinkHelper helper = new _IWMVCreatorObjEvents_SinkHelper();

				m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
				helper.m_OnCompleteDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			}
		}

		/// <summary>
		/// Same search and release rule as remove_OnAboutToRun, matching on m_OnCompleteDelegate.
		/// </summary>
		public void remove_OnComplete(_IWMVCreatorObjEvents_OnCompleteEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;

					for (int i = 0; i < count; i++)
					{
						_IWMVCreatorObjEvents_SinkHelper helper = (_IWMVCreatorObjEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (helper.m_OnCompleteDelegate != null && helper.m_OnCompleteDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if (count == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}

							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as add_OnAboutToRun; the handler goes into m_OnErrorDelegate.
		/// </summary>
		public void add_OnError(_IWMVCreatorObjEvents_OnErrorEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();

				_IWMVCreatorObjEvents_SinkHelper helper = new _IWMVCreatorObjEvents_SinkHelper();

				m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
				helper.m_OnErrorDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			}
		}

		/// <summary>
		/// Same search and release rule as remove_OnAboutToRun, matching on m_OnErrorDelegate.
		/// </summary>
		public void remove_OnError(_IWMVCreatorObjEvents_OnErrorEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;

					for (int i = 0; i < count; i++)
					{
						_IWMVCreatorObjEvents_SinkHelper helper = (_IWMVCreatorObjEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (helper.m_OnErrorDelegate != null && helper.m_OnErrorDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if (count == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}

							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as add_OnAboutToRun; the handler goes into m_Fire_OnProgressDelegate.
		/// </summary>
		public void add_Fire_OnProgress(_IWMVCreatorObjEvents_Fire_OnProgressEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();

				_IWMVCreatorObjEvents_SinkHelper helper = new _IWMVCreatorObjEvents_SinkHelper();

				m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
				helper.m_Fire_OnProgressDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			}
		}

		/// <summary>
		/// Same search and release rule as remove_OnAboutToRun, matching on
		/// m_Fire_OnProgressDelegate.
		/// </summary>
		public void remove_Fire_OnProgress(_IWMVCreatorObjEvents_Fire_OnProgressEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;

					for (int i = 0; i < count; i++)
					{
						_IWMVCreatorObjEvents_SinkHelper helper = (_IWMVCreatorObjEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (helper.m_Fire_OnProgressDelegate != null && helper.m_Fire_OnProgressDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if (count == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}

							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// These explicit implementations route "+=" and "-=" on the interface events to the public
		/// add_ and remove_ methods above.
		/// </summary>
		event _IWMVCreatorObjEvents_OnAboutToRunEventHandler _IWMVCreatorObjEvents_Event.OnAboutToRun
		{
			add { add_OnAboutToRun(value); }
			remove { remove_OnAboutToRun(value); }
		}

		event _IWMVCreatorObjEvents_OnCompleteEventHandler _IWMVCreatorObjEvents_Event.OnComplete
		{
			add { add_OnComplete(value); }
			remove { remove_OnComplete(value); }
		}

		event _IWMVCreatorObjEvents_OnErrorEventHandler _IWMVCreatorObjEvents_Event.OnError
		{
			add { add_OnError(value); }
			remove { remove_OnError(value); }
		}

		event _IWMVCreatorObjEvents_Fire_OnProgressEventHandler _IWMVCreatorObjEvents_Event.Fire_OnProgress
		{
			add { add_Fire_OnProgress(value); }
			remove { remove_Fire_OnProgress(value); }
		}

		/// <summary>
		/// Called from Dispose: every sink still advised is unadvised and the connection point is
		/// released.
		/// </summary>
		public void UnadviseAll()
		{
			// Once the fields are null, a second call does nothing, and a later subscription
			// starts over through Init.
			lock (this)
			{
				if (m_ConnectionPoint != null)
				{
					foreach (_IWMVCreatorObjEvents_SinkHelper helper in m_aEventSinkHelpers)
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);

					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
		}

		/// <summary>
		/// The cast throws if the object does not implement IConnectionPointContainer. No
		/// connection point is sought here; that waits until the first subscription.
		/// </summary>
		public _IWMVCreatorObjEvents_EventProvider(object container)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}

		/// <summary>
		/// The COM object whose connection point delivers the events.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// The sink helpers for all four events in one list; its size decides when the connection
		/// point is released.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null whenever no sink is advised; the add methods use it to decide whether Init must
		/// run.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// UnadviseAll runs here at once, and finalization is then suppressed.
		/// </summary>
		public void Dispose()
		{
			UnadviseAll();
			GC.SuppressFinalize(this);
		}
	}
}
