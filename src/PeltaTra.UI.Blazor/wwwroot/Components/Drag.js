// Follows the pointer after a press: move gets each pointer move until the button is released.
export function drag(down, move) {
    const up = () => {
        document.removeEventListener('mousemove', move);
        document.removeEventListener('mouseup', up);
    };
    document.addEventListener('mousemove', move);
    document.addEventListener('mouseup', up);
    down.preventDefault();
}
