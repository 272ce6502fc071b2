/*
 * Holds one album's data: identifiers, name, timestamps, location, description, link, size, cover
 * photo and visibility. The constructors store each raw Unix timestamp alongside the nullable
 * DateTime that FacebookParser.ConvertFromUnixTimestamp makes from it. Albums compare equal, and
 * hash, by Id alone, so two instances with the same Id count as one album.
 */
using System;

namespace LiveUpload.Facebook
{
	public class Album
	{

		string id;
		string coverId;
		string ownerId;

		string name;
		DateTime? created;
		double createdUnixTimestamp;
		DateTime? modified;
		double modifiedUnixTimestamp;

		string location;
		string description;
		string link;

		int size;

		Photo coverPhoto;
		string visible;

		/// <summary>
		/// Builds an album with no id, cover or owner and zero timestamps; coverPhoto is set by no
		/// constructor, so it stays null until CoverPhoto is assigned.
		/// </summary>
		public Album(string name, string location, string description) : this(string.Empty, string.Empty, string.Empty, name, 0.0, 0.0, location, description, string.Empty, 0, string.Empty)
		{
		}

		public Album(string name, string location, string description, string visible) : this(string.Empty, string.Empty, string.Empty, name, 0.0, 0.0, location, description, string.Empty, 0, visible)
		{
		}

		/// <summary>
		/// Each timestamp is stored twice, raw and converted; the setters below change one without
		/// the other, so callers must keep them in step themselves.
		/// </summary>
		public Album(string id, string coverId, string ownerId, string name, double createdUnixTimestamp, double modifiedUnixTimestamp, string location, string description, string link, int size, string visible)
		{
			this.id = id;
			this.coverId = coverId;
			this.ownerId = ownerId;

			this.name = name;
			this.created = FacebookParser.ConvertFromUnixTimestamp(createdUnixTimestamp);
			this.createdUnixTimestamp = createdUnixTimestamp;
			this.modified = FacebookParser.ConvertFromUnixTimestamp(modifiedUnixTimestamp);
			this.modifiedUnixTimestamp = modifiedUnixTimestamp;

			this.location = location;
			this.description = description;
			this.link = link;

			this.size = size;

			this.visible = visible;
		}

		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string CoverPhotoId
		{
			get
			{
				return coverId;
			}
			set
			{
				coverId = value;
			}
		}

		public string OwnerId
		{
			get
			{
				return ownerId;
			}
			set
			{
				ownerId = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public DateTime? Created
		{
			get
			{
				return created;
			}
			set
			{
				created = value;
			}
		}

		public double CreatedUnixTimestamp
		{
			get
			{
				return createdUnixTimestamp;
			}
			set
			{
				createdUnixTimestamp = value;
			}
		}

		public DateTime? Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		public double ModifiedUnixTimestamp
		{
			get
			{
				return modifiedUnixTimestamp;
			}
			set
			{
				modifiedUnixTimestamp = value;
			}
		}

		public string Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		public string Link
		{
			get
			{
				return link;
			}
			set
			{
				link = value;
			}
		}

		public int Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		public Photo CoverPhoto
		{
			get
			{
				return coverPhoto;
			}
			set
			{
				coverPhoto = value;
			}
		}
		
		public string Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		/// <summary>
		/// The result depends on whether ConvertFromUnixTimestamp gave a value for the creation
		/// timestamp passed in.
		/// </summary>
		public bool IsCreated()
		{
			return created.HasValue;
		}

		public override bool Equals(object obj)
		{
			// A non-Album argument becomes null through "as", so the comparison gives false,
			// because this instance is not null.
			return this == (obj as Album);
		}

		public static bool operator ==(Album left, Album right)
		{
			if (object.ReferenceEquals(left, right))
			{
				return true;
			}

			// The casts to object keep these null checks from calling this operator again; two
			// nulls were already caught by ReferenceEquals above.
			return ((object)left != null) && ((object)right != null) && (left.Id == right.Id);
		}

		public static bool operator !=(Album left, Album right)
		{
			return (left == right) == false;
		}

		/// <summary>
		/// Hashing only id keeps equal albums in the same bucket; id must not be null here.
		/// </summary>
		public override int GetHashCode()
		{
			return this.id.GetHashCode();
		}
		
	}
}
