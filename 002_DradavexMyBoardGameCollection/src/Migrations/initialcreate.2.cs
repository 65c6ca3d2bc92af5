using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Dradavex.MyBoardGameCollection.Data;

namespace Dradavex.MyBoardGameCollection.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20210301170111_initial-create")]
    public partial class initialcreate : Migration
    {
    }
}
