/*
 * Carries one department station to the user form, built either from a user's link row or from the
 * station itself, and can be marked as selected or main by matching the user's link rows on
 * station id. The three public constructors copy id, name, order and parent; the link-row one also
 * copies IsMain. DepartmentInputContract holds only an id and the two flags.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Users.Form {
	public class DepartmentContract : BaseEntityContract {
		public string? Path { get; set; }
		public bool IsSelected { get; set; }
		public Guid RoleId { get; set; }
		public int Order { get; set; }
		public Guid? ParentId { get; set; }
		public bool IsMain { get; set; }

		 public DepartmentContract() { }
		
		/// <summary>
		/// Reads through the DepartmentStation navigation on the link row, so it must be loaded;
		/// Path and RoleId stay default.
		/// </summary>
		public DepartmentContract(UserDepartmentStation departmentStation) {
			Id = departmentStation.DepartmentStation.Id;
			Name = departmentStation.DepartmentStation.Name;
			Order = departmentStation.DepartmentStation.Order;
			ParentId = departmentStation.DepartmentStation.ParentId;
			IsMain = departmentStation.IsMain;
		}
		public DepartmentContract(DepartmentStation department) {
			Id = department.Id;
			Name = department.Name;
			Order = department.Order;
			ParentId = department.ParentId;
		}

		/// <summary>
		/// IsSelected needs any link row with this station id; IsMain needs one such row that is
		/// also main. Duplicate rows change neither result.
		/// </summary>
		public DepartmentContract(DepartmentStation department, List<UserDepartmentStation> userDepartmentStations) : this(department) {
			IsSelected = userDepartmentStations.Any(d=>d.DepartmentStationId == department.Id);
			IsMain = userDepartmentStations.Any(d=>d.DepartmentStationId == department.Id && d.IsMain);
		}
		
		private enum PathType {
			Id,
			OrderId
		}
		
		/// <summary>
		/// Builds the path from the root down by recursing on ParentId until an id is null or not
		/// in the list, either of which yields "". With PathType.OrderId a node with Order 3 adds
		/// "/0000000003_" plus its id, so sibling segments sort by order as text.
		/// </summary>
		private static string getPath(List<DepartmentContract> departmentStations, Guid? id, PathType pathType) {
			if (id == null) {
				return string.Empty;
			}

			var ds = departmentStations.FirstOrDefault(x => x.Id == id);
			if (ds == null) {
				return string.Empty;
			}

			return getPath(departmentStations, ds.ParentId, pathType) + "/" + (pathType == PathType.Id ? ds.Id.ToString() : ds.Order.ToString().PadLeft(10, '0') + "_" + ds.Id);
		}
	}

	public class DepartmentInputContract {
		public Guid Id { get; set; }
		public bool IsSelected { get; set; }
		public bool IsMain { get; set; }
	}
}
