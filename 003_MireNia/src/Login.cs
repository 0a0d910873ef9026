/*
 * Maps four LINQ to SQL tables to change-tracking entity classes: logins with their
 * upload-destination links, tags, tag-to-video links and destination-to-video links. Each class
 * raises PropertyChanging before and PropertyChanged after a column or reference changes, so a
 * DataContext listening to those events can snapshot original values and later build updates.
 * Related rows are kept consistent on both sides: a parent's EntitySet calls back into the child's
 * reference setter on add and remove, and that setter copies the parent's key into the child's
 * foreign-key field. Once a reference is loaded or assigned, writing the matching key property
 * directly throws, so links must then be changed through the reference.
 */
namespace MireNia
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

    /// <summary>
    /// No table name is given, so LINQ to SQL maps this class to a table named Login. Columns
    /// likewise take their property names unless a Name is set.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class Login : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// One shared instance with an empty property name serves every change notification, so no
        /// args object is allocated per write. Listeners learn only that some property of this
        /// object is about to change, not which one.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _ID;
        
        private string _Username;
        
        private string _Password;

        /// <summary>
        /// Holds the parent side of the Login_LoginUploadDestinations association: the link rows
        /// whose LoginID equals this ID.
        /// </summary>
        private EntitySet<LoginUploadDestinations> _LoginUploadDestinations;

        public Login()
        {
            // The two callbacks run when an item is added to or removed from the set, so adding a
            // link here also points that link's Login back at this object. Without them the two
            // sides would disagree.
            this._LoginUploadDestinations = new EntitySet<LoginUploadDestinations>(new Action<LoginUploadDestinations>(this.attach_LoginUploadDestinations), new Action<LoginUploadDestinations>(this.detach_LoginUploadDestinations));
        }

        /// <summary>
        /// The database assigns the identity value and AutoSync.OnInsert reads it back after an
        /// insert, so a new Login holds 0 here until it has been inserted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", AutoSync = global::System.Data.Linq.Mapping.AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // Equal writes return early, so assigning the current value raises no events and
                // the tracker records no change. Every scalar setter below follows this pattern.
                if ((this._ID != value))
                {
                    // Changing must fire before the field is overwritten, so a listener on
                    // PropertyChanging can still copy the old value.
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        /// <summary>
        /// The column allows null, so null is a valid value here and in Password.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Username", DbType = "NVarChar(200)")]
        public string Username
        {
            get
            {
                return this._Username;
            }
            set
            {
                if ((this._Username != value))
                {
                    this.SendPropertyChanging();
                    this._Username = value;
                    this.SendPropertyChanged("Username");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Password", DbType = "NVarChar(200)")]
        public string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                if ((this._Password != value))
                {
                    this.SendPropertyChanging();
                    this._Password = value;
                    this.SendPropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// ThisKey ID and OtherKey LoginID tell LINQ to SQL to fill this set with the
        /// LoginUploadDestinations rows whose LoginID matches. With no IsForeignKey, this is the
        /// parent side of the association.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Login_LoginUploadDestinations", Storage = "_LoginUploadDestinations", ThisKey = "ID", OtherKey = "LoginID")]
        public EntitySet<LoginUploadDestinations> LoginUploadDestinations
        {
            get
            {
                return this._LoginUploadDestinations;
            }
            set
            {
                // Assign loads the given items into the existing set instead of replacing the
                // field, so the instance and its attach and detach callbacks stay in place.
                this._LoginUploadDestinations.Assign(value);
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes the shared empty-name args. It is called before every field write and before each
        /// add to or removal from the child set.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Unlike the changing event, each call allocates new args carrying the concrete property
        /// name, such as "Username".
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when a link is added to LoginUploadDestinations and marks this Login as changing.
        /// When the add came from the link's own Login setter, that setter has already stored this
        /// Login as its Entity, so the re-entrant assignment finds nothing changed and returns.
        /// </summary>
        private void attach_LoginUploadDestinations(LoginUploadDestinations entity)
        {
            this.SendPropertyChanging();
            entity.Login = this;
        }

        /// <summary>
        /// Runs on removal. Assigning null clears the link's reference and its LoginID. When the
        /// removal came from the link's Login setter, its Entity is already null and assigned, so
        /// the nested call stops at the setter's guard.
        /// </summary>
        private void detach_LoginUploadDestinations(LoginUploadDestinations entity)
        {
            this.SendPropertyChanging();
            entity.Login = null;
        }
    }

    /// <summary>
    /// A link row between a Login and an UploadDestinations row. It carries two foreign keys,
    /// LoginID and UploadDestination, and each is paired with an EntityRef that holds the related
    /// object.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class LoginUploadDestinations : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _ID;
        
        private string _UploadDestination;

        /// <summary>
        /// Nullable to match the Int column, which allows null. A link with no Login holds null
        /// here.
        /// </summary>
        private System.Nullable<int> _LoginID;

        /// <summary>
        /// A default EntityRef has no loaded or assigned value. That flag decides whether LoginID
        /// may still be written directly and whether assigning null to Login still does any work.
        /// </summary>
        private EntityRef<Login> _Login;

        private EntityRef<UploadDestinations> _UploadDestinations;

        public LoginUploadDestinations()
        {
            // Both references start unassigned, so both key properties remain writable until a
            // related object is loaded or set.
            this._Login = default(EntityRef<Login>);
            this._UploadDestinations = default(EntityRef<UploadDestinations>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", AutoSync = global::System.Data.Linq.Mapping.AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UploadDestination", DbType = "NVarChar(512)")]
        public string UploadDestination
        {
            get
            {
                return this._UploadDestination;
            }
            set
            {
                if ((this._UploadDestination != value))
                {
                    // Once the UploadDestinations reference is loaded or assigned, the key must
                    // follow that object. A direct write therefore throws
                    // ForeignKeyReferenceAlreadyHasValueException rather than letting the key and
                    // the reference disagree.
                    if (this._UploadDestinations.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UploadDestination = value;
                    this.SendPropertyChanged("UploadDestination");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LoginID", DbType = "Int")]
        public System.Nullable<int> LoginID
        {
            get
            {
                return this._LoginID;
            }
            set
            {
                if ((this._LoginID != value))
                {
                    // The same rule as UploadDestination: after Login is loaded or assigned,
                    // LoginID can change only by assigning Login.
                    if (this._Login.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._LoginID = value;
                    this.SendPropertyChanged("LoginID");
                }
            }
        }

        /// <summary>
        /// IsForeignKey marks this as the child side. LoginID holds the key, and it refers to ID on
        /// Login.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Login_LoginUploadDestinations", Storage = "_Login", ThisKey = "LoginID", OtherKey = "ID", IsForeignKey = true)]
        public Login Login
        {
            get
            {
                return this._Login.Entity;
            }
            set
            {
                Login previousValue = this._Login.Entity;
                // The second test lets the first assignment run even when old and new are both
                // null. For example, with LoginID set to 5 and Login never touched, Login = null
                // passes, marks the reference assigned and resets LoginID to null.
                if (((previousValue != value) 
                            || (this._Login.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before Remove. The old parent's detach callback
                        // then sets Login = null again, sees old and new both null on an assigned
                        // reference, and returns without recursing.
                        this._Login.Entity = null;
                        previousValue.LoginUploadDestinations.Remove(this);
                    }
                    // Stored before Add for the same reason. The parent's attach callback assigns
                    // Login = this, which already matches the stored Entity, so it does nothing.
                    this._Login.Entity = value;
                    if ((value != null))
                    {
                        value.LoginUploadDestinations.Add(this);
                        // Writes the field, not LoginID, so the foreign-key guard is skipped and
                        // no LoginID event fires. The value is whatever ID holds now, which is 0
                        // for a Login not yet inserted.
                        this._LoginID = value.ID;
                    }
                    else
                    {
                        // Detaching leaves the link with a null LoginID.
                        this._LoginID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Login");
                }
            }
        }

        /// <summary>
        /// Here the foreign key is the string UploadDestination, matched to DestinationID on
        /// UploadDestinations. The setter mirrors Login's and keeps the other object's
        /// LoginUploadDestinations collection in step.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "UploadDestinations_LoginUploadDestinations", Storage = "_UploadDestinations", ThisKey = "UploadDestination", OtherKey = "DestinationID", IsForeignKey = true)]
        public UploadDestinations UploadDestinations
        {
            get
            {
                return this._UploadDestinations.Entity;
            }
            set
            {
                UploadDestinations previousValue = this._UploadDestinations.Entity;
                if (((previousValue != value) 
                            || (this._UploadDestinations.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._UploadDestinations.Entity = null;
                        previousValue.LoginUploadDestinations.Remove(this);
                    }
                    this._UploadDestinations.Entity = value;
                    if ((value != null))
                    {
                        value.LoginUploadDestinations.Add(this);
                        // Copies the destination's string key straight into the field, bypassing
                        // the UploadDestination setter and its guard.
                        this._UploadDestination = value.DestinationID;
                    }
                    else
                    {
                        this._UploadDestination = default(string);
                    }
                    this.SendPropertyChanged("UploadDestinations");
                }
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
    }

    /// <summary>
    /// One row per tag, keyed by the tag text itself. TagsAndVideos rows point at a tag by that
    /// same string.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class Tags : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private string _TagID;

        private EntitySet<TagsAndVideos> _TagsAndVideos;

        public Tags()
        {
            this._TagsAndVideos = new EntitySet<TagsAndVideos>(new Action<TagsAndVideos>(this.attach_TagsAndVideos), new Action<TagsAndVideos>(this.detach_TagsAndVideos));
        }

        /// <summary>
        /// A required string primary key that is not database-generated, so the caller must supply
        /// the value before insertion.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TagID", DbType = "NVarChar(512) NOT NULL", CanBeNull = false, IsPrimaryKey = true)]
        public string TagID
        {
            get
            {
                return this._TagID;
            }
            set
            {
                if ((this._TagID != value))
                {
                    this.SendPropertyChanging();
                    this._TagID = value;
                    this.SendPropertyChanged("TagID");
                }
            }
        }

        /// <summary>
        /// Both ThisKey and OtherKey are TagID: the set holds the link rows whose TagID equals this
        /// tag's text.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Tags_TagsAndVideos", Storage = "_TagsAndVideos", ThisKey = "TagID", OtherKey = "TagID")]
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

        /// <summary>
        /// Adding a link to the set points its Tags reference here, and that setter copies this
        /// TagID into the link's TagID field.
        /// </summary>
        private void attach_TagsAndVideos(TagsAndVideos entity)
        {
            this.SendPropertyChanging();
            entity.Tags = this;
        }

        /// <summary>
        /// Removal clears the link's Tags reference, which leaves its TagID null.
        /// </summary>
        private void detach_TagsAndVideos(TagsAndVideos entity)
        {
            this.SendPropertyChanging();
            entity.Tags = null;
        }
    }

    /// <summary>
    /// A link row between a tag and a video, with its own identity key. VideoID and TagID are the
    /// foreign keys, and each is guarded by its EntityRef in the same way as in
    /// LoginUploadDestinations.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class TagsAndVideos : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Nullable<int> _VideoID;
        
        private string _TagID;
        
        private int _Key;

        private EntityRef<Tags> _Tags;

        private EntityRef<Videos> _Videos;

        public TagsAndVideos()
        {
            this._Tags = default(EntityRef<Tags>);
            this._Videos = default(EntityRef<Videos>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_VideoID", DbType = "Int")]
        public System.Nullable<int> VideoID
        {
            get
            {
                return this._VideoID;
            }
            set
            {
                if ((this._VideoID != value))
                {
                    if (this._Videos.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._VideoID = value;
                    this.SendPropertyChanged("VideoID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TagID", DbType = "NVarChar(512)")]
        public string TagID
        {
            get
            {
                return this._TagID;
            }
            set
            {
                if ((this._TagID != value))
                {
                    if (this._Tags.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TagID = value;
                    this.SendPropertyChanged("TagID");
                }
            }
        }
        
        /// <summary>
        /// Name maps the property to a column called key. Because it is an identity column with
        /// AutoSync.OnInsert, the value stays 0 until insertion and is then read back from the
        /// database.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="key", Storage="_Key", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                if ((this._Key != value))
                {
                    this.SendPropertyChanging();
                    this._Key = value;
                    this.SendPropertyChanged("Key");
                }
            }
        }

        /// <summary>
        /// The same two-sided sync as LoginUploadDestinations.Login: the old tag drops this link,
        /// the new tag adds it, and TagID is copied from the tag.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Tags_TagsAndVideos", Storage = "_Tags", ThisKey = "TagID", OtherKey = "TagID", IsForeignKey = true)]
        public Tags Tags
        {
            get
            {
                return this._Tags.Entity;
            }
            set
            {
                Tags previousValue = this._Tags.Entity;
                if (((previousValue != value) 
                            || (this._Tags.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Tags.Entity = null;
                        previousValue.TagsAndVideos.Remove(this);
                    }
                    this._Tags.Entity = value;
                    if ((value != null))
                    {
                        value.TagsAndVideos.Add(this);
                        this._TagID = value.TagID;
                    }
                    else
                    {
                        this._TagID = default(string);
                    }
                    this.SendPropertyChanged("Tags");
                }
            }
        }

        /// <summary>
        /// Links through VideoID to a Videos row. The setter maintains that object's TagsAndVideos
        /// collection and copies its VideoID into the field.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Videos_TagsAndVideos", Storage = "_Videos", ThisKey = "VideoID", OtherKey = "VideoID", IsForeignKey = true)]
        public Videos Videos
        {
            get
            {
                return this._Videos.Entity;
            }
            set
            {
                Videos previousValue = this._Videos.Entity;
                if (((previousValue != value) 
                            || (this._Videos.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Videos.Entity = null;
                        previousValue.TagsAndVideos.Remove(this);
                    }
                    this._Videos.Entity = value;
                    if ((value != null))
                    {
                        value.TagsAndVideos.Add(this);
                        this._VideoID = value.VideoID;
                    }
                    else
                    {
                        this._VideoID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Videos");
                }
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
    }

    /// <summary>
    /// A link row between an upload destination and a video. Destination holds the destination's
    /// DestinationID string and VideoID holds the video's key. The associations keep both parents'
    /// UploadDestinationAndVideos collections in step.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class UploadDestinationAndVideo : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Nullable<int> _VideoID;
        
        private string _Destination;
        
        private int _Key;

        private EntityRef<Videos> _Videos;

        private EntityRef<UploadDestinations> _UploadDestinations;

        public UploadDestinationAndVideo()
        {
            this._Videos = default(EntityRef<Videos>);
            this._UploadDestinations = default(EntityRef<UploadDestinations>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_VideoID", DbType = "Int")]
        public System.Nullable<int> VideoID
        {
            get
            {
                return this._VideoID;
            }
            set
            {
                if ((this._VideoID != value))
                {
                    if (this._Videos.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._VideoID = value;
                    this.SendPropertyChanged("VideoID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Destination", DbType = "NVarChar(512)")]
        public string Destination
        {
            get
            {
                return this._Destination;
            }
            set
            {
                if ((this._Destination != value))
                {
                    // Destination can be written directly only while UploadDestinations has not
                    // been loaded or assigned.
                    if (this._UploadDestinations.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._Destination = value;
                    this.SendPropertyChanged("Destination");
                }
            }
        }
        
        /// <summary>
        /// An identity column named key, as in TagsAndVideos.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="key", Storage="_Key", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                if ((this._Key != value))
                {
                    this.SendPropertyChanging();
                    this._Key = value;
                    this.SendPropertyChanged("Key");
                }
            }
        }

        /// <summary>
        /// Clearing the old Videos entity before Remove, and storing the new one before Add, lets
        /// the parent's collection callbacks re-enter this setter and stop at its guard.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Videos_UploadDestinationAndVideo", Storage = "_Videos", ThisKey = "VideoID", OtherKey = "VideoID", IsForeignKey = true)]
        public Videos Videos
        {
            get
            {
                return this._Videos.Entity;
            }
            set
            {
                Videos previousValue = this._Videos.Entity;
                if (((previousValue != value) 
                            || (this._Videos.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Videos.Entity = null;
                        previousValue.UploadDestinationAndVideos.Remove(this);
                    }
                    this._Videos.Entity = value;
                    if ((value != null))
                    {
                        value.UploadDestinationAndVideos.Add(this);
                        this._VideoID = value.VideoID;
                    }
                    else
                    {
                        this._VideoID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Videos");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "UploadDestinations_UploadDestinationAndVideo", Storage = "_UploadDestinations", ThisKey = "Destination", OtherKey = "DestinationID", IsForeignKey = true)]
        public UploadDestinations UploadDestinations
        {
            get
            {
                return this._UploadDestinations.Entity;
            }
            set
            {
                UploadDestinations previousValue = this._UploadDestinations.Entity;
                if (((previousValue != value) 
                            || (this._UploadDestinations.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._UploadDestinations.Entity = null;
                        previousValue.UploadDestinationAndVideos.Remove(this);
                    }
                    this._UploadDestinations.Entity = value;
                    if ((value != null))
                    {
                        value.UploadDestinationAndVideos.Add(this);
                        // Copies the key into the field, skipping the Destination setter's guard
                        // and its change event. Only the UploadDestinations event fires.
                        this._Destination = value.DestinationID;
                    }
                    else
                    {
                        this._Destination = default(string);
                    }
                    this.SendPropertyChanged("UploadDestinations");
                }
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
    }
}
