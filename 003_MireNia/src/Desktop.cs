/*
 * Maps the database tables to objects for LINQ to SQL: DorbelorDesktop is the data context that
 * hands out typed tables, and UploadDestinations and Videos are row classes whose attributes give
 * the column types, keys and links between tables. Each property setter acts only when the new
 * value differs. It then runs, in order, the partial Changing hook, PropertyChanging, the field
 * write, PropertyChanged and the partial Changed hook, so a listening context sees an edit before
 * it happens. The one-to-many links are EntitySet collections whose attach and detach callbacks
 * set or clear the back-reference on the linked row, so adding a link row to a set also ties that
 * row to its parent.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace MireNia
{
	public partial class DorbelorDesktop : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Static, so every context instance shares one mapping source; AttributeMappingSource
		/// builds the table and column model from the Table, Column and Association attributes on
		/// the entity classes, so editing those attributes changes the SQL the context produces.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		/// <summary>
		/// The argument goes straight to DataContext together with the shared mapping, so it may be
		/// a database file path, a server name or a full connection string.
		/// </summary>
		public DorbelorDesktop(string fileOrServerOrConnection) : 
				base(fileOrServerOrConnection, mappingSource)
		{
		}
		
		/// <summary>
		/// Each table property calls GetTable on every read; queries built from it run only when
		/// enumerated, and rows inserted into it are written on SubmitChanges.
		/// </summary>
		public System.Data.Linq.Table<Videos> Videos
		{
			get
			{
				return this.GetTable<Videos>();
			}
		}
		
		public System.Data.Linq.Table<UploadDestinations> UploadDestinations
		{
			get
			{
				return this.GetTable<UploadDestinations>();
			}
		}
		
		public System.Data.Linq.Table<UploadDestinationAndVideo> UploadDestinationAndVideo
		{
			get
			{
				return this.GetTable<UploadDestinationAndVideo>();
			}
		}
		
		public System.Data.Linq.Table<Tags> Tags
		{
			get
			{
				return this.GetTable<Tags>();
			}
		}
		
		public System.Data.Linq.Table<TagsAndVideos> TagsAndVideos
		{
			get
			{
				return this.GetTable<TagsAndVideos>();
			}
		}
		
		public System.Data.Linq.Table<Login> Login
		{
			get
			{
				return this.GetTable<Login>();
			}
		}
		
		public System.Data.Linq.Table<LoginUploadDestinations> LoginUploadDestinations
		{
			get
			{
				return this.GetTable<LoginUploadDestinations>();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute()]
	public partial class UploadDestinations : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// 投稿先ID
		/// </summary>
		private string _DestinationID;
		
		/// <summary>
		/// Holds the LoginUploadDestinations rows whose UploadDestination column equals this
		/// DestinationID, as the association attribute below declares.
		/// </summary>
		private EntitySet<LoginUploadDestinations> _LoginUploadDestinations;
		
		/// <summary>
		/// Holds the UploadDestinationAndVideo rows whose Destination column equals this
		/// DestinationID.
		/// </summary>
		private EntitySet<UploadDestinationAndVideo> _UploadDestinationAndVideos;

        #region 拡張可能性メソッドの定義
		partial void OnCreated();
		partial void OnDestinationIDChanging(string value);
		partial void OnDestinationIDChanged();

		public UploadDestinations()
		{
			// Both sets get attach and detach callbacks, so adding or removing a row in a set also
			// rewrites that row's reference to this destination; OnCreated runs last, so a partial
			// implementation sees both sets already built.
			this._LoginUploadDestinations = new EntitySet<LoginUploadDestinations>(new Action<LoginUploadDestinations>(this.attach_LoginUploadDestinations), new Action<LoginUploadDestinations>(this.detach_LoginUploadDestinations));
			this._UploadDestinationAndVideos = new EntitySet<UploadDestinationAndVideo>(new Action<UploadDestinationAndVideo>(this.attach_UploadDestinationAndVideos), new Action<UploadDestinationAndVideo>(this.detach_UploadDestinationAndVideos));
			OnCreated();
		}

        #endregion

		
		/// <summary>
		/// The primary key is text of up to 512 characters and may not be null; it is not generated
		/// by the database, so it must be set before the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DestinationID", DbType="NVarChar(512) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string DestinationID
		{
			get
			{
				return this._DestinationID;
			}
			set
			{
				// Strings compare by value here, so assigning the same text again raises no events
				// and leaves change tracking untouched.
				if ((this._DestinationID != value))
				{
					this.OnDestinationIDChanging(value);
					// PropertyChanging fires before the field is overwritten so that a listener
					// can still capture the old state; swapping these steps would show listeners
					// only the new value.
					this.SendPropertyChanging();
					this._DestinationID = value;
					this.SendPropertyChanged("DestinationID");
					this.OnDestinationIDChanged();
				}
			}
		}
		
		/// <summary>
		/// ログイン情報と紐づく投稿先設定
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="UploadDestinations_LoginUploadDestinations", Storage="_LoginUploadDestinations", ThisKey="DestinationID", OtherKey="UploadDestination")]
		public EntitySet<LoginUploadDestinations> LoginUploadDestinations
		{
			get
			{
				return this._LoginUploadDestinations;
			}
			set
			{
				// Assign loads the given rows into the existing set instead of replacing the
				// field, so the set built in the constructor keeps its callbacks.
				this._LoginUploadDestinations.Assign(value);
			}
		}
		
		/// <summary>
		/// 動画情報から関連する投稿先情報
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="UploadDestinations_UploadDestinationAndVideo", Storage="_UploadDestinationAndVideos", ThisKey="DestinationID", OtherKey="Destination")]
		public EntitySet<UploadDestinationAndVideo> UploadDestinationAndVideos
		{
			get
			{
				return this._UploadDestinationAndVideos;
			}
			set
			{
				this._UploadDestinationAndVideos.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// A single shared args object with an empty property name is passed, so listeners
				// learn only that this row is about to change, not which property.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object naming the changed property is created for each notification;
				// nothing is raised when no handler is attached.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The set calls this when a row is added: it marks this row as changing, then points the
		/// added row's UploadDestinations reference at this object.
		/// </summary>
		private void attach_LoginUploadDestinations(LoginUploadDestinations entity)
		{
			this.SendPropertyChanging();
			entity.UploadDestinations = this;
		}
		
		/// <summary>
		/// The set calls this when a row is removed: it clears the removed row's UploadDestinations
		/// reference so that row no longer points here.
		/// </summary>
		private void detach_LoginUploadDestinations(LoginUploadDestinations entity)
		{
			this.SendPropertyChanging();
			entity.UploadDestinations = null;
		}
		
		private void attach_UploadDestinationAndVideos(UploadDestinationAndVideo entity)
		{
			this.SendPropertyChanging();
			entity.UploadDestinations = this;
		}
		
		private void detach_UploadDestinationAndVideos(UploadDestinationAndVideo entity)
		{
			this.SendPropertyChanging();
			entity.UploadDestinations = null;
		}

		/// <summary>
		/// Created once for the type and reused by every SendPropertyChanging call on every
		/// instance.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
	
	/// <summary>
	/// 動画情報
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute()]
	public partial class Videos : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// 動画ID
		/// </summary>
		private int _VideoID;
		
		/// <summary>
		/// 動画ファイルパス
		/// </summary>
		private string _VideoPath;
		
		/// <summary>
		/// サムネイル画像パス
		/// </summary>
		private string _ThumbPath;
		
		/// <summary>
		/// 動画作成日
		/// </summary>
		private System.Nullable<System.DateTime> _VideoDate;
		
		/// <summary>
		/// アップロード出来たらTRUE
		/// </summary>
		private bool _Uploaded;
		
		/// <summary>
		/// 動画の長さ（ビデオクリップ一つの時間）
		/// </summary>
		private System.Nullable<double> _Duration;
		
        /// <summary>
		/// 動画タイトル
		/// </summary>
		private string _Title;
		
		/// <summary>
		/// Holds the tag link rows whose VideoID equals this video's VideoID.
		/// </summary>
		private EntitySet<TagsAndVideos> _TagsAndVideos;
		
		private EntitySet<UploadDestinationAndVideo> _UploadDestinationAndVideos;

        #region 拡張可能性メソッドの定義
		partial void OnCreated();
		partial void OnVideoIDChanging(int value);
		partial void OnVideoIDChanged();
		partial void OnVideoPathChanging(string value);
		partial void OnVideoPathChanged();
		partial void OnThumbPathChanging(string value);
		partial void OnThumbPathChanged();
		partial void OnVideoDateChanging(System.Nullable<System.DateTime> value);
		partial void OnVideoDateChanged();
		partial void OnUploadedChanging(bool value);
		partial void OnUploadedChanged();
		partial void OnDurationChanging(System.Nullable<double> value);
		partial void OnDurationChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		public Videos()
		{
			this._TagsAndVideos = new EntitySet<TagsAndVideos>(new Action<TagsAndVideos>(this.attach_TagsAndVideos), new Action<TagsAndVideos>(this.detach_TagsAndVideos));
			this._UploadDestinationAndVideos = new EntitySet<UploadDestinationAndVideo>(new Action<UploadDestinationAndVideo>(this.attach_UploadDestinationAndVideos), new Action<UploadDestinationAndVideo>(this.detach_UploadDestinationAndVideos));
			OnCreated();
		}

        #endregion


		/// <summary>
		/// The database assigns this key through an IDENTITY column, and AutoSync.OnInsert copies
		/// the generated number back into the object after the insert, so a new row's VideoID stays
		/// 0 until SubmitChanges.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VideoID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int VideoID
		{
			get
			{
				return this._VideoID;
			}
			set
			{
				if ((this._VideoID != value))
				{
					this.OnVideoIDChanging(value);
					this.SendPropertyChanging();
					this._VideoID = value;
					this.SendPropertyChanged("VideoID");
					this.OnVideoIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Both path columns are required, but the setter does not check for null, so a missing
		/// path only shows up when the row is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VideoPath", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
		public string VideoPath
		{
			get
			{
				return this._VideoPath;
			}
			set
			{
				if ((this._VideoPath != value))
				{
					this.OnVideoPathChanging(value);
					this.SendPropertyChanging();
					this._VideoPath = value;
					this.SendPropertyChanged("VideoPath");
					this.OnVideoPathChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThumbPath", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
		public string ThumbPath
		{
			get
			{
				return this._ThumbPath;
			}
			set
			{
				if ((this._ThumbPath != value))
				{
					this.OnThumbPathChanging(value);
					this.SendPropertyChanging();
					this._ThumbPath = value;
					this.SendPropertyChanged("ThumbPath");
					this.OnThumbPathChanged();
				}
			}
		}
		
		/// <summary>
		/// This is a nullable date, and != uses lifted comparison: setting null over null raises
		/// nothing, while null to a date or a date to null raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VideoDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> VideoDate
		{
			get
			{
				return this._VideoDate;
			}
			set
			{
				if ((this._VideoDate != value))
				{
					this.OnVideoDateChanging(value);
					this.SendPropertyChanging();
					this._VideoDate = value;
					this.SendPropertyChanged("VideoDate");
					this.OnVideoDateChanged();
				}
			}
		}
		
		/// <summary>
		/// Required bit column; a newly constructed object holds false until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Uploaded", DbType="Bit NOT NULL")]
		public bool Uploaded
		{
			get
			{
				return this._Uploaded;
			}
			set
			{
				if ((this._Uploaded != value))
				{
					this.OnUploadedChanging(value);
					this.SendPropertyChanging();
					this._Uploaded = value;
					this.SendPropertyChanged("Uploaded");
					this.OnUploadedChanged();
				}
			}
		}
		
		/// <summary>
		/// 動画の長さ（ビデオクリップ一つの時間）
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Duration", DbType="Float")]
		public System.Nullable<double> Duration
		{
			get
			{
				return this._Duration;
			}
			set
			{
				// Example: setting 12.5 while the field already holds 12.5 does nothing, and
				// setting null over 12.5 runs the full notification sequence.
				if ((this._Duration != value))
				{
					this.OnDurationChanging(value);
					this.SendPropertyChanging();
					this._Duration = value;
					this.SendPropertyChanged("Duration");
					this.OnDurationChanged();
				}
			}
		}
		
		/// <summary>
		/// No CanBeNull=false is given here, unlike the path columns, so a video may be stored
		/// without a title.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(512)")]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		/// <summary>
		/// この動画に紐づくタグリスト
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Videos_TagsAndVideos", Storage="_TagsAndVideos", ThisKey="VideoID", OtherKey="VideoID")]
		public EntitySet<TagsAndVideos> TagsAndVideos
		{
			get
			{
				return this._TagsAndVideos;
			}
			set
			{
				this._TagsAndVideos.Assign(value);
			}
		}
		
		/// <summary>
		/// この動画に紐づく投稿先リスト
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Videos_UploadDestinationAndVideo", Storage="_UploadDestinationAndVideos", ThisKey="VideoID", OtherKey="VideoID")]
		public EntitySet<UploadDestinationAndVideo> UploadDestinationAndVideos
		{
			get
			{
				return this._UploadDestinationAndVideos;
			}
			set
			{
				this._UploadDestinationAndVideos.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_TagsAndVideos(TagsAndVideos entity)
		{
			this.SendPropertyChanging();
			// Called when a tag link row joins TagsAndVideos: points that row's Videos reference
			// at this video so both sides of the link agree.
			entity.Videos = this;
		}
		
		private void detach_TagsAndVideos(TagsAndVideos entity)
		{
			this.SendPropertyChanging();
			entity.Videos = null;
		}
		
		private void attach_UploadDestinationAndVideos(UploadDestinationAndVideo entity)
		{
			this.SendPropertyChanging();
			entity.Videos = this;
		}
		
		private void detach_UploadDestinationAndVideos(UploadDestinationAndVideo entity)
		{
			this.SendPropertyChanging();
			// Removing a link row from either of this video's sets clears that row's Videos
			// reference.
			entity.Videos = null;
		}

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
